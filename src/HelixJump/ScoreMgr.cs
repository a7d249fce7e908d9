/*
 * Keeps the running score in one lazily created shared instance; AddScore adds to it, only this
 * class can set it, and nothing here saves it.
 */
namespace HelixJump
{
    /// <summary>
    /// 分数管理
    /// </summary>
    public class ScoreMgr
    {
        private static ScoreMgr _instance;

        public static ScoreMgr Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new ScoreMgr();
                }
                return _instance;
            }
        }

        /// <summary>
        /// 当前分数
        /// </summary>
        public int Score { get; private set; }

        public void AddScore(int score)
        {
            Score += score;
        }
    }
}

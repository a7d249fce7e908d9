namespace Stretch
{
    public class SceneControl
    {
        private static SceneControl _instance;

        /// <summary>
        /// 是不是游戏进行中
        /// </summary>
        public bool isPlaying = false;

        public System.Action onStartGame;

        private int _playCoin;

        public static SceneControl Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SceneControl();
                }

                return _instance;
            }
        }

        /// <summary>
        /// 本局吃到的金币数
        /// </summary>
        public int PlayCoin
        {
            get
            {
                return _playCoin;
            }
        }

        public void AddCoin(int num)
        {
            _playCoin += num;
        }

        /// <summary>
        /// 开始玩游戏: a new round starts with no coins, and listeners run after the reset.
        /// </summary>
        public void StartPlayerGame()
        {
            isPlaying = true;
            _playCoin = 0;
            if (onStartGame != null)
            {
                onStartGame();
            }
        }
    }
}

/*
 * Keeps one session's game state in a lazily created singleton: whether play is running, this
 * run's score and jewels, the saved best score and the current level. LoadingData reads the saved
 * values from PlayerPrefs, and AddScore and AddCurLevel write them back as they change.
 * StartPlayerGame resets the run counters unless continuing and raises onStartGame. EnterNextLevel
 * rebuilds the road, resets the player and camera, then starts play.
 */
using System;


using UnityEngine;





namespace SpinAround
{

    public class SceneControl
    {
        private static SceneControl _instance;

        /// <summary>
        /// 是不是游戏进行中
        /// </summary>
        public bool isPlaying = false;



        /// <summary>
        /// 历史最高分数
        /// </summary>
        public int historyMaxScore
        {
            get; set;
        }
        public int PlayScore
        {
            get
            {
                return _playScore;
            }
        }

        public int PlayCoin
        {
            get
            {
                // Returns the jewel count collected in this run.
                return _playJewel;
            }
        }

        /// <summary>
        /// 增加游戏中的钻石数
        /// </summary>
        public void AddJewel(int num)
        {
            _playJewel += num;
        }

        /// <summary>
        /// 当前所在的关数
        /// </summary>
        private int _curLevel;

        /// <summary>
        /// 游戏中累积运行的距离
        /// </summary>
        int _playScore = 0;

        private readonly string Key_historyMaxScore = "SpinAround_Key_historyMaxScore";

        private readonly string Key_curLevel = "SpinAround_Key_curLevel";

        /// <summary>
        /// 是不是继续游戏
        /// </summary>
        public bool isContinue = false;
         

        private int _playJewel;

        public void LoadingData(int index, bool isOpenTest = false)
        {
            // The best score is stored as a string and parsed back, so a non-numeric stored value
            // makes int.Parse throw.
            historyMaxScore = int.Parse(PlayerPrefs.GetString(Key_historyMaxScore, "0"));

            // In test mode the given index replaces the saved level; otherwise a missing save
            // starts at level 1.
            if (isOpenTest)
            {
                _curLevel = index;
            }
            else
            {
                _curLevel = PlayerPrefs.GetInt(Key_curLevel, 1);
            }

            

        }

        public int totalPassLevel = 0;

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
        /// 增加游戏中的距离分数
        /// </summary>
        public void AddScore(int score)
        {
            _playScore += score;


            // Example: with a best of 120, a score moving from 115 to 125 sets and saves a best of
            // 125 at once.
            if (_playScore > historyMaxScore)
            {
                historyMaxScore = _playScore;
                PlayerPrefs.SetString(Key_historyMaxScore, historyMaxScore.ToString());
            }
        }

        public int CurLevel
        {
            get
            {
                return _curLevel;
            }
        }

        public void AddCurLevel()
        {
            _curLevel++;
            PlayerPrefs.SetInt(Key_curLevel, _curLevel);
        }








        public bool _isRevived = false;

        public System.Action onStartGame;

        /// <summary>
        /// 开始玩游戏
        /// </summary>
        public void StartPlayerGame()
        {
            isPlaying = true;
            _isRevived = false;

            // A continued run keeps the score and jewels from before.
            if (!isContinue)
            {
                _playScore = 0;
                _playJewel = 0; 
            }

            //开始游戏的逻辑
            if (onStartGame != null)
            {
                onStartGame();
            }

        }

        /// <summary>
        /// 再来一局
        /// </summary>
        public void ReStartGame()
        {
            // Jewels are left as they are here; the next StartPlayerGame clears them because
            // isContinue is now false.
            isPlaying = false;
            _playScore = 0;
            isContinue = false; 
        }

        public void EnterNextLevel()
        {
            //生成新关卡的道路 小球回到起点 镜头复位 然后开始游戏
            RoadMgr.Instance.GenerateLevelRoad(_curLevel);
            Player.Instance.NextLevel();
            CameraFollow.Instance.ReSetCameraTrans();
            StartPlayerGame();
        }

    }
}

/*
 * Stores a sign-in time in PlayerPrefs and classifies each new time against it. Init resets the
 * stored value to the fixed LastTime. SignInJudge reads the stored value, replaces it with the
 * current time, and reports whether the month, only the day, or neither changed.
 */
using UnityEngine;
using System;

namespace HelixJump
{
    public class DateTimeMgr
    {
        public static DateTimeMgr Instance
        {
            get
            {
                if(_instance == null)
                {
                    _instance = new DateTimeMgr();
                }
                return _instance;
            }
        }

        private static DateTimeMgr _instance;

        private string lastTime = "2018-08-05 13:21:25";
        private static string Key_DateTime = "HelixJump_KeyDateTime";

        public string LastTime
        {
            get
            {
                return lastTime;
            }
        }


        /// <summary>
        /// Overwrites any stored time, so the next SignInJudge compares against the fixed default.
        /// </summary>
        public void Init()
        {
            PlayerPrefs.SetString(Key_DateTime, LastTime);
        }

        public TimeState SignInJudge(DateTime currentTime)
        {
            DateTime lastTime = Convert.ToDateTime(PlayerPrefs.GetString(Key_DateTime, LastTime));
            // Compares with the time stored by the last call (LastTime before any), then stores the
            // new time for the next call.
            PlayerPrefs.SetString(Key_DateTime, currentTime.ToString());
            // A year or month change wins over a day change: stored 2018-08-31 and current
            // 2018-09-01 gives TheSameMonth.
            if (lastTime.Year != currentTime.Year || lastTime.Month != currentTime.Month)
                return TimeState.TheSameMonth;

            if (lastTime.Day != currentTime.Day)
                return TimeState.TheSameDay;

            return TimeState.None;
        }
    }
}

/*
 * Compares the current time with the time saved by the previous check, reports whether the month
 * or day changed, and saves the current time for the next check.
 */
using System;
using UnityEngine;

namespace SpiralRush
{
    public class DateTimeMgr
    {
		private static string Key_DateTime="SpiralRush_KeyDateTime";
		private static DateTimeMgr _instance;
		public static DateTimeMgr Instance {
			get {
				if (_instance == null) {
					_instance = new DateTimeMgr ();
				}
				return _instance;
			}
		}

        string lastTime = "2018-08-05 13:21:25";
        public string LastTime { get { return lastTime; } }
        public void Init()
        { 
        PlayerPrefs.SetString(Key_DateTime,LastTime);
        }

        public TimeState SignInJudge(System.DateTime currentTime)
        {
            // With no stored time, the LastTime default string is parsed instead.
            DateTime lastTime = Convert.ToDateTime(PlayerPrefs.GetString(Key_DateTime, LastTime));
            // The time stored by the last call is read before the current time replaces it.
            PlayerPrefs.SetString(Key_DateTime, currentTime.ToString());
            // Example with last 2018-08-05: current 2018-09-05 returns TheSameMonth, 2018-08-06
            // returns TheSameDay, and 2018-08-05 at any hour returns None.
            if (lastTime.Year != currentTime.Year || lastTime.Month != currentTime.Month)
            { 
            return TimeState.TheSameMonth;
            }
            else if (lastTime.Day != currentTime.Day)
            { 
            return TimeState.TheSameDay;
            }
            return TimeState.None;
        }
    }
}

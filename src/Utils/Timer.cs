using UnityEngine;

namespace Utils
{
	public class Timer
	{
		public Timer()
		{
		}

		/// <summary>
		/// Record the time of the application.
		/// </summary>
		private static float timeStart;
		/// <summary>
		/// Record the duration of the pause.
		/// </summary>
		private static float timeInPause;
		/// <summary>
		/// Record the time when the game is paused.
		/// </summary>
		private static float timeStartPause;
		/// <summary>
		/// Set if game is paused.
		/// </summary>
		public static bool paused = false;
		
		/// <summary>
		/// Resets the timer.
		/// </summary>
		public static void reset()
		{
			timeStart = Time.time;
			timeInPause = 0;
			paused = false;
		}
		
		/// <summary>
		/// Gets the time of the timer.
		/// </summary>
		/// <returns>Duration.</returns>
		public static float getTime()
		{
			if (paused)
				return timeStartPause - timeInPause - timeStart;
			
			return Time.time - timeInPause - timeStart;
		}
		
		/// <summary>
		/// Pause timer
		/// </summary>
		public static void pause()
		{
			if (paused)
				return ;
			
			paused = true;
			timeStartPause = Time.time;
		}
		
		/// <summary>
		/// Unpause timer.
		/// </summary>
		public static void unpause()
		{
			if (!paused)
				return ;
			
			paused = false;
			timeInPause += Time.time - timeStartPause;
		}
	}
}

/*
 * Builds progression events of one to three progression levels, with or without a score, and sends
 * them to GA_Wrapper. Each public NewEvent overload fills the unused levels with null and sets the
 * score to a value or to null, then calls CreateEvent. CreateEvent picks the wrapper method by
 * whether a score is present.
 */
using UnityEngine;
using GameAnalyticsSDK.Wrapper;

namespace GameAnalyticsSDK.Events
{
	public static class GA_Progression
	{
		/// <summary>
		/// Only the first level is given; levels two and three go through as null.
		/// </summary>
		public static void NewEvent(GAProgressionStatus progressionStatus, 
		                            string progression01)
		{
			CreateEvent(progressionStatus, progression01, null, null, null);
		}
		
		public static void NewEvent(GAProgressionStatus progressionStatus, 
		                            string progression01, 
		                            string progression02)
		{
			CreateEvent(progressionStatus, progression01, progression02, null, null);
		}
		
		public static void NewEvent(GAProgressionStatus progressionStatus, 
		                            string progression01, 
		                            string progression02, 
		                            string progression03)
		{
			CreateEvent(progressionStatus, progression01, progression02, progression03, null);
		}
		
		/// <summary>
		/// Passing an int here makes the score argument of CreateEvent non-null, so this overload
		/// takes the with-score path.
		/// </summary>
		public static void NewEvent(GAProgressionStatus progressionStatus, 
		                            string progression01, 
		                            int score)
		{
			CreateEvent(progressionStatus, progression01, null, null, score);
		}
		
		public static void NewEvent(GAProgressionStatus progressionStatus, 
		                            string progression01, 
		                            string progression02, 
		                            int score)
		{
			CreateEvent(progressionStatus, progression01, progression02, null, score);
		}
		
		public static void NewEvent(GAProgressionStatus progressionStatus, 
		                            string progression01, 
		                            string progression02, 
		                            string progression03, 
		                            int score)
		{
			CreateEvent(progressionStatus, progression01, progression02, progression03, score);
		}
		
		/// <summary>
		/// Null means no score, not zero: a score of 0 from a score overload still goes to
		/// AddProgressionEventWithScore.
		/// </summary>
		private static void CreateEvent(GAProgressionStatus progressionStatus, 
		                                string progression01, 
		                                string progression02, 
		                                string progression03, 
		                                int? score)
		{
			if (score.HasValue)
			{
				GA_Wrapper.AddProgressionEventWithScore(progressionStatus, 
				                                        progression01, 
				                                        progression02, 
				                                        progression03, 
				                                        score.Value);
			}
			else
			{
				// Null levels are passed to the wrapper as they are.
				GA_Wrapper.AddProgressionEvent(progressionStatus, 
				                               progression01, 
				                               progression02, 
				                               progression03);
			}
		}
	}
}

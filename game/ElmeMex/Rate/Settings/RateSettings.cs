using UnityEngine;

namespace ElmeMex.Rate.Settings
{
	/// <summary>
	/// Plain holder with no validation or defaults: numeric limits start at zero, flags at false
	/// and Texts at null until assigned. ShouldUseIOSNativePopup and WillUseNativePopup are
	/// separate, so setting one leaves the other unchanged.
	/// </summary>
	public class RateSettings 
	{
		//=============================================================================================================
		// android specific rate popup
		
		// Settings required when prefered rating method is native Rate popup 
		public bool WillUseNativePopup { get; set; }
		
		/// <summary>
		/// Texts used on the rate popup, eg. 'Do you like this game ?'
		/// </summary>
		public RateTexts Texts { get; set; }

		/// <summary>
		/// Minimum active time in the session before asking for a review measured in seconds.
		/// </summary>
		public float MinimumActiveTimePerSession { get; set; }
		
		/// <summary>
		/// How many times to ask for a review on each version 
		/// The question might not be displayed due to other restrictions, e.g. Days between each consecutive review
		/// </summary>
		public int QuestionLimitPerVersion { get; set; }
		
		/// <summary>
		/// Example: Will only ask for a review if the player has played this times over all the game
		/// It is a minimum bound
		/// </summary>
		public int MinimumSessionStarts { get; set; }
		
		/// <summary>
		/// How much time, measured in days, between each consecutive reviews
		/// Example: Ask for a review once every 3 days
		/// </summary>
		public float MinimumDaysInterval { get; set; }
		
		/// <summary>
		/// How many Positive User Experiences should we have till asking for a review
		/// </summary>
		public int MinimumPositiveExperiences { get; set; }
		
		
		//=============================================================================================================
		// iOS specific rate popup
		
		/// <summary>
		/// Set me to TRUE in case we want to use iOS 10.3's and above native review popup.
		/// </summary>
		public bool ShouldUseIOSNativePopup
		{
			get;
			set;
		}
	}
}

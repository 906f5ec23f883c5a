namespace ElmeMex.Rate.Settings
{
	/// <summary>
	/// Texts shown on the rate popup.
	/// </summary>
	public class RateTexts
	{
		/// <summary>
		/// The popup's question, eg. 'Do you like this game ?'
		/// </summary>
		public string Question { get; set; }
	}
}

namespace ElmeMex.Rate.Settings
{
	/// <summary>
	/// Texts shown on the rate popup.
	/// </summary>
	public class RateTexts
	{
	}
}

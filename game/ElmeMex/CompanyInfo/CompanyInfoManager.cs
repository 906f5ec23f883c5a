/*
 * Each Display method passes one of the four constant page addresses to Application.OpenURL, which
 * leaves the opening to the platform. The class holds no state, so the shared Instance and any new
 * instance behave alike.
 */
using UnityEngine;

namespace ElmeMex.CompanyInfo
{
	/// <summary>
	/// Opens the company's pages in the browser. The addresses are kept here, in one place.
	/// </summary>
	public class CompanyInfoManager
	{
		public const string PrivacyPolicyUrl = "https://www.example.com/privacy";
		public const string CustomerSupportUrl = "https://www.example.com/support";
		public const string TermsAndConditionsUrl = "https://www.example.com/terms";
		public const string MoreGamesUrl = "https://www.example.com/games";

		/// <summary>
		/// Created once, when the type is first used; nothing replaces it later.
		/// </summary>
		public static CompanyInfoManager Instance { get; } = new CompanyInfoManager();

		public void DisplayPrivacyPolicy()
		{
			Application.OpenURL(PrivacyPolicyUrl);
		}

		public void DisplayCustomerSupportPage()
		{
			Application.OpenURL(CustomerSupportUrl);
		}

		public void DisplayTermsAndConditions()
		{
			Application.OpenURL(TermsAndConditionsUrl);
		}

		public void DisplayMoreGamesPage()
		{
			Application.OpenURL(MoreGamesUrl);
		}
	}
}

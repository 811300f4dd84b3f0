// Stand-in for Lean Localization: the current language, first the system's.
using System.Globalization;

namespace Lean;

public class LeanLocalization
{
    public static string CurrentLanguage = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;

    public void SetCurrentLanguage(string newLanguage) => CurrentLanguage = newLanguage;
}

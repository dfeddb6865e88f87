using TMPro;
using WellalorBOSS;

// Message window whose only button closes it.
public class OneButtonWindow : Window
{
	public TextMeshProUGUI caption;
	public TextMeshProUGUI text;

	public static void Show(string caption, string text)
	{
		var window = (OneButtonWindow)Windows.Show(WindowType.OneButtonWindow);
		window.caption.text = caption;
		window.text.text = text;
	}
}

using System;
using TMPro;
using WellalorBOSS;

// Question window with two buttons. The buttons only run their actions; an action that wants the
// window closed hides it itself.
public class TwoButtonWindow : Window
{
	public TextMeshProUGUI caption;
	public TextMeshProUGUI text;
	public TextMeshProUGUI ok;
	public TextMeshProUGUI cancel;

	Action onOk;
	Action onCancel;

	public static void Show(string caption, string text, string okLabel, string cancelLabel, Action onOk, Action onCancel)
	{
		var window = (TwoButtonWindow)Windows.Show(WindowType.TwoButtonWindow);
		window.caption.text = caption;
		window.text.text = text;
		window.ok.text = okLabel;
		window.cancel.text = cancelLabel;
		window.onOk = onOk;
		window.onCancel = onCancel;
	}

	public void OnOk()
	{
		onOk.CallCallback();
	}

	public void OnCancel()
	{
		onCancel.CallCallback();
	}
}

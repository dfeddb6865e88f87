/*
 * Lets any scene request the car shop with a given car shown. It stores the request in static
 * fields, loads the CarShop scene, and then Start in that scene opens the car list and scrolls to
 * the matching item.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class CarShopEventLauncher : MonoBehaviour {

	public Button carsButton;
	public UI_BuyableItemsManager buyableItemsManager;
	public CenteringScroll centeringScroll;

	public static int power = 0;
	public static bool show = false;

	public static void ShowCarWithPower (int power){
		CarShopEventLauncher.power = power;
		CarShopEventLauncher.show = true;

		Loading.LoadScene("CarShop");
	}



	// Use this for initialization
	void Start () {

		if (!show) {
			return;
		}

		StartCoroutine (SwitchToCar ());

	}


	IEnumerator SwitchToCar (){
		// Integer division maps power to a list index. For example, power 156 gives 34 extra, 34 /
		// 17 = 2, so the index is 3. Powers that fall between steps round down.
		int extraPower = CarShopEventLauncher.power - 122;
		int index = (extraPower / 17) + 1;
		UI_BuyableItemsManager.index = index;
		carsButton.onClick.Invoke();
		// Waits one second after opening the list so the buttons exist before the scroll is
		// centred on one of them.
		yield return new WaitForSeconds (1);

		centeringScroll.CenterOnItem(buyableItemsManager.mButtons[index].GetComponent<RectTransform>());
	
		// The flag is cleared only after centring, so later visits to the scene do not repeat the
		// jump.
		show = false;
	}

}

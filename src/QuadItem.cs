/*
 * Drives the buy button on one quad of the items' row. showBuyButton stores the item and shows
 * Kupi with price × (100 − onSalePercent) / 100, so 200 at 25% shows 150. When press and release
 * both land on Kupi, Parser.buyItem runs. On success the lock and button disappear and the buy
 * sound plays; otherwise MainClass opens the coins panel.
 */
using UnityEngine;

public class QuadItem : MonoBehaviour {

	private struct_Item item;
	private GameObject kupi;
	private Camera kamera;
	private bool pritisnut;

	void Awake(){
		kupi = transform.GetChild(2).gameObject;
	}

	void Start(){
		kamera = GameObject.Find("scroll_Camera").camera;
	}

	public void showBuyButton(struct_Item tempItem){
		item = tempItem;
		kupi.SetActive(true);
		kupi.transform.GetChild(0).GetComponent<TextMesh>().text = LanguageManager.buy + " " + (item.price * (100 - Parser.onSalePercent)) / 100;
	}

	private bool PogodjenoDugme(){
		RaycastHit hit;
		return Physics.Raycast(kamera.ScreenPointToRay(Input.mousePosition), out hit, 500) && hit.collider.gameObject == kupi;
	}

	void Update(){
		if(!kupi.activeSelf){
			return;
		}
		if(Input.GetMouseButtonDown(0)){
			pritisnut = PogodjenoDugme();
		}else if(Input.GetMouseButtonUp(0) && pritisnut){
			pritisnut = false;
			if(!PogodjenoDugme()){
				return;
			}
			if(Parser.buyItem(item)){
				transform.GetChild(0).gameObject.SetActive(false);
				SoundManager.PlayBuy();
				kupi.SetActive(false);
			}else{
				GameObject.Find("Main Camera").GetComponent<MainClass>().showInApp(true);
			}
		}
	}
}

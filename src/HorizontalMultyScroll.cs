/*
 * Lays catalogue items out on a row of 30 pooled quads, lets the player drag the row sideways, and
 * on a tap raises OnClicked with the item's index. setScroll fills the quads from Parser.getItem
 * and returns the row to its start. Update follows one press from down through drag to release.
 * Quad children are read by position: lock with price text (0), new label (1), and buy button with
 * its text (2).
 */
using UnityEngine;
using System.Collections;

public class HorizontalMultyScroll : MonoBehaviour {

	public GameObject go_scrollHolder;
	public delegate void ClickAction(int index);
	public static event ClickAction OnClicked;

	public const int brojQuadova = 30;
	private const float razmak = 1.6f;
	/// <summary>
	/// Item index held by each quad slot. Item i uses slot i % 30, so item 31 would take over slot
	/// 1's picture, position and index.
	/// </summary>
	private int[] indeksItema = new int[brojQuadova];
	private int brojItema;
	private float startX, pocetakVuce, lastX;
	private GameObject pritisnutQuad;
	private bool vuce;

	void Awake(){
		// The holder's x at Awake is the right-hand limit of scrolling and where setScroll puts
		// the row back.
		startX = go_scrollHolder.transform.localPosition.x;
	}

	public IEnumerator setScroll(int count){
		brojItema = count;
		resetBuyRendererInScrolls();
		for(int q = 0; q < brojQuadova; q++){
			go_scrollHolder.transform.GetChild(q).gameObject.SetActive(q < count);
		}
		for(int i = 0; i < count; i++){
			struct_Item item = Parser.getItem(i);
			Transform quad = go_scrollHolder.transform.GetChild(i % brojQuadova);
			indeksItema[i % brojQuadova] = i;
			quad.localPosition = new Vector3(i * razmak, quad.localPosition.y, quad.localPosition.z);
			quad.renderer.material.mainTexture = Resources.Load("GenTextures/" + item.thumbnail) as Texture2D;
			GameObject katanac = quad.GetChild(0).gameObject;
			katanac.SetActive(!item.isFree);
			katanac.transform.GetChild(0).GetComponent<TextMesh>().text = item.price.ToString();
			GameObject novo = quad.GetChild(1).gameObject;
			novo.SetActive(item.isNew);
			novo.GetComponent<TextMesh>().text = LanguageManager.newStr;
		}
		Vector3 pos = go_scrollHolder.transform.localPosition;
		go_scrollHolder.transform.localPosition = new Vector3(startX, pos.y, pos.z);
		yield return null;
	}

	public void resetBuyRendererInScrolls(){
		for(int q = 0; q < brojQuadova; q++){
			go_scrollHolder.transform.GetChild(q).GetChild(2).gameObject.SetActive(false);
		}
	}

	public void setBuyFont(Font font){
		for(int q = 0; q < brojQuadova; q++){
			GameObject tekst = go_scrollHolder.transform.GetChild(q).GetChild(2).GetChild(0).gameObject;
			tekst.GetComponent<TextMesh>().font = font;
			tekst.renderer.material = font.material;
		}
	}

	private GameObject RaycastQuad(){
		RaycastHit hit;
		if(Physics.Raycast(camera.ScreenPointToRay(Input.mousePosition), out hit, 500)){
			// Only the quads themselves count, so a hit on the buy button, a grandchild, gives
			// null.
			if(hit.collider.gameObject.transform.parent == go_scrollHolder.transform){
				return hit.collider.gameObject;
			}
		}
		return null;
	}

	void Update(){
		if(Input.GetMouseButtonDown(0)){
			pritisnutQuad = RaycastQuad();
			pocetakVuce = Input.mousePosition.x;
			lastX = pocetakVuce;
			vuce = false;
		}else if(Input.GetMouseButton(0) && pritisnutQuad != null){
			// Moving more than 20 pixels from the press point makes it a drag until the next
			// press, which also rules out a tap.
			if(Mathf.Abs(Input.mousePosition.x - pocetakVuce) > 20){
				vuce = true;
			}
			if(vuce){
				float pomeraj = camera.ScreenToWorldPoint(Input.mousePosition).x - camera.ScreenToWorldPoint(new Vector3(lastX, 0, 0)).x;
				Vector3 pos = go_scrollHolder.transform.localPosition;
				// Keeps the row between its start and one spacing per extra item to the left. With
				// 10 items and a start of -5.5, x stays within -19.9 to -5.5; with 0 or 1 item it
				// stays at the start.
				float x = Mathf.Clamp(pos.x + pomeraj, startX - Mathf.Max(0, brojItema - 1) * razmak, startX);
				go_scrollHolder.transform.localPosition = new Vector3(x, pos.y, pos.z);
			}
			lastX = Input.mousePosition.x;
		}else if(Input.GetMouseButtonUp(0)){
			if(pritisnutQuad != null && !vuce && RaycastQuad() == pritisnutQuad && OnClicked != null){
				// A tap counts only when the release hits the same quad. "item0_7" gives slot 7,
				// and that slot's stored item index is sent.
				OnClicked(indeksItema[int.Parse(pritisnutQuad.name.Split('_')[1])]);
			}
			pritisnutQuad = null;
		}
	}
}

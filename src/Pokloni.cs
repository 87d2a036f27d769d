/*
 * Fills and closes the card of new items. When Parser.materials has entries, setMaterials shows
 * them as new items under a title. When the list is empty, it first calls Parser.SetNextMaterials,
 * then shows a "more items, coming" title over whatever the list then holds, with empty labels.
 */
using UnityEngine;
using System.Collections.Generic;

public class Pokloni : MonoBehaviour {

	private const int brojPoklona = 6;

	public void setMaterials(){
		TextMesh naslov = transform.GetChild(0).GetComponent<TextMesh>();
		TextMesh podnaslov = transform.GetChild(1).GetComponent<TextMesh>();
		bool noviItemi = Parser.materials.Count > 0;
		if(noviItemi){
			naslov.text = LanguageManager.greatNewItems;
			podnaslov.text = string.Empty;
		}else{
			Parser.SetNextMaterials();
			naslov.text = LanguageManager.moreItems;
			podnaslov.text = LanguageManager.coming;
		}
		List<string> lista = Parser.materials;
		for(int i = 0; i < brojPoklona; i++){
			GameObject poklon = transform.GetChild(2 + i).gameObject;
			// Up to six slots, children 2 to 7. Slots past the list's end are hidden, and entries
			// past six are not shown.
			poklon.SetActive(i < lista.Count);
			if(i < lista.Count){
				poklon.renderer.material.mainTexture = Resources.Load("GenTextures/" + lista[i]) as Texture2D;
				poklon.transform.GetChild(0).GetComponent<TextMesh>().text = noviItemi ? LanguageManager.newStr : string.Empty;
			}
		}
	}

	public void ClosePokloni(){
		// Plays the opening clip backwards from its end, so the card slides back out, and frees
		// the interface.
		animation["Inapp izlazi"].normalizedTime = 0.9999f;
		animation["Inapp izlazi"].speed = -1.0f;
		animation.Play("Inapp izlazi");
		Parser.isInterfaceBusy = false;
	}

	public void setFont(Font font){
		postaviFont(transform.GetChild(0).gameObject, font);
		postaviFont(transform.GetChild(1).gameObject, font);
		for(int i = 0; i < brojPoklona; i++){
			postaviFont(transform.GetChild(2 + i).GetChild(0).gameObject, font);
		}
	}

	private void postaviFont(GameObject tekst, Font font){
		tekst.GetComponent<TextMesh>().font = font;
		tekst.renderer.material = font.material;
	}
}

/*
 * Static store for catalogue data. It parses an XML category document into a full list and exposes
 * a filtered list holding only the items unlocked by the current dayNotification step. It also
 * writes the item dressed in each slot to a text file. XmlCategories fills listFullCategories and
 * calls LoadCurrentCategories; later calls from Notifikacije append newly unlocked items and
 * record their thumbnails in materials. Ownership and new badges are kept as PlayerPrefs keys
 * named by the thumbnail and by "new" plus the thumbnail.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Linq;

public class Parser{
	private static List<Color> listColorSkin;
	private static List<Vector3> listCameraMove;

	/// <summary>
	/// While true, the Notifikacije coroutines wait before opening their popups.
	/// </summary>
	public static bool isInterfaceBusy = false;
	/// <summary>
	/// Discount percent applied in buyItem; Notifikacije sets it by weekday.
	/// </summary>
	public static int onSalePercent = 0;
	/// <summary>
	/// Index into listCategories; -1 makes getItem return a default item.
	/// </summary>
	public static int currentCategory = -1;
	/// <summary>
	/// listCategories is the unlocked view of listFullCategories and matches it index by index, so
	/// category i in one is category i in the other.
	/// </summary>
	static List<Category> listCategories = new List<Category>();
	static List<Category> listFullCategories = new List<Category>();
	static Dictionary<string, Category> dicCategories = new Dictionary<string, Category>();
	public static List<struct_ItemDressed> listItemDressed = new List<struct_ItemDressed>();

	/// <summary>
	/// Thumbnails of items just unlocked or coming next, refilled by LoadCurrentCategories and
	/// SetNextMaterials.
	/// </summary>
	public static List<string> materials = new List<string>();
	#region public metods
	public static void ShowAd(string akcija){
		// Forwards akcija unchanged to StartCMSAction.
		ZenvirixCMS.Instance.StartCMSAction(akcija);
	}
	/// <summary>
	/// Each non-empty line must be "name###category", the same format SaveListItem writes. A line
	/// without "###" or with a non-integer category throws. Entries are appended in file order.
	/// </summary>
	public static void LoadListItem(string result){
		string[] words = result.Split(new string[] {"\n"}, System.StringSplitOptions.RemoveEmptyEntries);
		foreach (string row in words) {
			string[] s_item_split  = row.Split(new string[] {"###"}, StringSplitOptions.None);
			int cat = int.Parse(s_item_split[1]);
			struct_ItemDressed item_dressed = new struct_ItemDressed();
			item_dressed.itemName = s_item_split[0];
			item_dressed.category = cat;
			listItemDressed.Add(item_dressed);
		}
	}
	/// <summary>
	/// Replaces the entry at index and rewrites the file; index must already exist, or RemoveAt
	/// throws.
	/// </summary>
	public static void AddListItem(string name,int cat,int index){
		Debug.Log("---------- AddListItem name = " + name +" cat = "+ cat + " index = "+ index + "listItemDressed = " + listItemDressed.Count);
		struct_ItemDressed item_dressed = new struct_ItemDressed();
		item_dressed.itemName = name;
		item_dressed.category = cat;
		listItemDressed.RemoveAt(index );
		listItemDressed.Insert(index, item_dressed);
		
		SaveListItem();
	}
	static void SaveListItem(){
		string folderPath = Path.Combine(Application.persistentDataPath, "DressedItem.txt");

		string[] words = new string[listItemDressed.Count];
		string str = string.Empty;
		int i = 0;
		foreach (struct_ItemDressed item in listItemDressed)
		{
			words[i] = item.itemName +"###"+ item.category;
			str += item.itemName +"###"+ item.category + "\n";
			i++;
		}
		Debug.Log("SaveListItem: " + words +" at " + folderPath );
		// File.Create truncates any existing file, so the file always mirrors the whole list.
		using (FileStream fs = File.Create(folderPath))
		{
			Byte[] byteLevel = new UTF8Encoding(true).GetBytes(str);
			fs.Write(byteLevel, 0, byteLevel.Length);
		}
	}

	/// <summary>
	/// The table is built on first call. The returned position is lowered by 0.1 in y, so index 3
	/// gives (0, 0, 0), and an out-of-range index also returns Vector3.zero.
	/// </summary>
	public static Vector3 getCameraVector(int index){
		Debug.Log("getCameraVector:"+index);
		if(listCameraMove == null){
			listCameraMove = new List<Vector3>();
			listCameraMove.Add(new Vector3(-6.2499f,27.5936f,5.6648f));
			listCameraMove.Add(new Vector3(-6.29f,27.3988f,5.9632f));
			listCameraMove.Add(new Vector3(-6.25f,26.8283f,7.027925f));
			listCameraMove.Add(new Vector3(0,0.1f,0));
			listCameraMove.Add(new Vector3(-6.25f,27.1168f,5.8807f));
			listCameraMove.Add(new Vector3(-6.32f,26.452f,5.6072f));
			listCameraMove.Add(new Vector3(-6.25f,27.1168f,5.8807f));
			listCameraMove.Add(new Vector3(-6.2499f,27.5936f,5.6648f));
			listCameraMove.Add(new Vector3(-6.2499f,27.5936f,5.6648f));



		}

		if(index >=0 && index < listCameraMove.Count)
		{
			Vector3 pos = new Vector3(listCameraMove[index].x,listCameraMove[index].y - 0.1f,listCameraMove[index].z);

			return pos;
		}
		Debug.Log("return ZERO");
		return Vector3.zero;
	}

	public static Category getCategory(string name){
		if(dicCategories.ContainsKey(name)){
			return dicCategories[name];
		}
		return null;
	}
	public static List<Category> getListCategories(){
		return listCategories;
	}
	public static struct_Item getItem(int ind){
		if(currentCategory > -1){
			// ind is not range-checked here; the caller must keep it within the current category's
			// items.
			return listCategories[currentCategory].listItems[ind];
		}
		return new struct_Item();
	}

	
	#endregion
	#region private metods
	/// <summary>
	/// For each category, the hideitem names form one list that every item in that category shares
	/// as listTypeToDisabled. typeIndex is the category's position in the document. A missing
	/// attribute throws when .Value is read.
	/// </summary>
	public static void XmlCategories(string result){
		
		XElement xmlroot = XElement.Parse(result);
		IEnumerable<XElement> elements = xmlroot.Elements("category");
		int ind = 0;
		foreach (var el in elements) {
			Category tempCategory = new Category();
			tempCategory.name = el.Attribute("name").Value;
			
			IEnumerable<XElement> elements2 = el.Elements("hideitem");
			List<string> tempList = new List<string>();
			foreach (var el2 in elements2) {
				string name = el2.Attribute("name").Value;
				tempList.Add(name);
			}
			
			IEnumerable<XElement> elements3 = el.Elements("item");
			foreach (var el3 in elements3) {

				struct_Item tempItem = new struct_Item();
				tempItem.name = el3.Attribute("name").Value;
				tempItem.type = tempCategory.name;
				tempItem.typeIndex = ind;
				tempItem.layerIndex = int.Parse( el3.Attribute("layerIndex").Value);
				tempItem.texture = el3.Attribute("texture").Value;
				tempItem.model = el3.Attribute("model").Value;
				tempItem.material = el3.Attribute("material").Value;
				tempItem.thumbnail = el3.Attribute("thumbnail").Value;

				tempItem.isFree = bool.Parse(el3.Attribute("isFree").Value);
				// An item bought earlier (buyItem stores its thumbnail key) loads as free.
				if(!tempItem.isFree){
					if( PlayerPrefs.HasKey( tempItem.thumbnail ) ){
						tempItem.isFree = true;
					}
				}

				tempItem.price = int.Parse(el3.Attribute("price").Value);

				// Invariant culture makes "0.5" parse the same whatever the device locale.
				float red = float.Parse(el3.Attribute("red").Value, System.Globalization.CultureInfo.InvariantCulture );
				float green = float.Parse(el3.Attribute("green").Value, System.Globalization.CultureInfo.InvariantCulture );
				float blue = float.Parse(el3.Attribute("blue").Value, System.Globalization.CultureInfo.InvariantCulture );
				tempItem.color = new Color(red,green,blue);

				red = float.Parse(el3.Attribute("redDecal").Value, System.Globalization.CultureInfo.InvariantCulture );
				green = float.Parse(el3.Attribute("greenDecal").Value, System.Globalization.CultureInfo.InvariantCulture );
				blue = float.Parse(el3.Attribute("blueDecal").Value, System.Globalization.CultureInfo.InvariantCulture );
				tempItem.colorDecal = new Color(red,green,blue);

				tempItem.scaleTiling = int.Parse(el3.Attribute("scaleTiling").Value);
				tempItem.dayNotification = int.Parse(el3.Attribute("dayNotification").Value);

				// Only items unlocked after step 0 can be new, and only once LoadCurrentCategories
				// has stored their "new" key.
				if(tempItem.dayNotification != 0 && PlayerPrefs.HasKey("new" + tempItem.thumbnail)){
					tempItem.isNew = true;
				}else{
					tempItem.isNew = false;
				}

				tempItem.listTypeToDisabled = tempList;
				tempCategory.listItems.Add(tempItem);
			}
			ind++;
			listFullCategories.Add(tempCategory);
		}
		LoadCurrentCategories();
		
		
		Debug.Log("Zavrseno XmlCategories : " + listFullCategories.Count);
	}

	#endregion
	#region Buy/Load

	public static bool buyItem(struct_Item tempItem){
		// Integer division truncates: price 150 at 30% gives 150*70/100 = 105, and 99 gives
		// 6930/100 = 69.
		if(tempItem == null){return false;}

		int price = tempItem.price;
		price = (price * (100 - onSalePercent) ) / 100;

		if( MyPlayer.isEnoughMoney( price ) ){
			tempItem.isFree = true;
			
			MyPlayer.SpentMoney( price );
			// The thumbnail key marks ownership, which XmlCategories reads on later loads.
			PlayerPrefs.SetInt(tempItem.thumbnail   ,1);
			PlayerPrefs.Save();
			return true;
		}
		return false;
	}

	#endregion
	#region Dynamic categories

	
	/// <summary>
	/// The first call copies every item with dayNotification &lt;= dan. Later calls only scan items
	/// past each category's current count and add those whose dayNotification equals dan. This
	/// needs items in each category ordered by dayNotification, so the filtered list stays a prefix
	/// of the full one.
	/// </summary>
	public static void LoadCurrentCategories(){
		int dan = 0;
		if(PlayerPrefs.HasKey("dayNotification"))
		{
			dan = PlayerPrefs.GetInt("dayNotification");

		}else{
			PlayerPrefs.SetInt("dayNotification",0);
			PlayerPrefs.Save();
		}
		if(listCategories.Count == 0){

			foreach (Category cat in listFullCategories){
				Category newCat = new Category();
				newCat.name = cat.name;
				foreach (struct_Item item in cat.listItems){

					if(item.dayNotification > dan)
					{
						continue;
					}
					newCat.listItems.Add(item);
				}
				listCategories.Add(newCat);
			}
		}else{
			Debug.Log("materials.Clear();");
			materials.Clear();

			for (int i = 0; i < listFullCategories.Count; i ++ ){
				Category cat = listFullCategories[i];
				Category catNew = listCategories[i];

				if(cat.listItems.Count > catNew.listItems.Count )
				{

					for (int j = catNew.listItems.Count; j < cat.listItems.Count; j ++ ){
						struct_Item item = cat.listItems[j ];
						if(item.dayNotification == dan)
						{
							materials.Add(item.thumbnail);
							Debug.Log("PlayerPrefs.SetInt(new" + item.thumbnail + ", 1);");
							
							// Persists the new badge so XmlCategories restores it after a restart.
							PlayerPrefs.SetInt("new" + item.thumbnail	,1);
							PlayerPrefs.Save();
							
							item.isNew = true;
							catNew.listItems.Add(item);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Does the same scan for step dan + 1, listing upcoming thumbnails without changing
	/// listCategories or PlayerPrefs.
	/// </summary>
	public static void SetNextMaterials(){
		int dan = 0;
		if(PlayerPrefs.HasKey("dayNotification"))
		{
			dan = PlayerPrefs.GetInt("dayNotification");
			
		}
		Debug.Log("SetNextMaterials();");
		materials.Clear();
		
		for (int i = 0; i < listFullCategories.Count; i ++ ){
			Category cat = listFullCategories[i];
			Category catNew = listCategories[i];
			
			if(cat.listItems.Count > catNew.listItems.Count )
			{
				
				for (int j = catNew.listItems.Count; j < cat.listItems.Count; j ++ ){
					struct_Item item = cat.listItems[j ];
					if(item.dayNotification == (dan + 1) )
					{
						materials.Add(item.thumbnail);
					}
				}
			}
		}
	}
	
	
	
	#endregion
	
}

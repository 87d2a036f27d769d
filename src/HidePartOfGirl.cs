/*
 * Hides and shows body mesh pieces of a character object according to which outfit models are
 * worn, keeping a hide count for each piece. XmlModelsPart fills a table from model to pieces out
 * of XML. Disable and Enable then raise or lower the count of every piece listed for a model, and
 * checkAtiveSet shows a piece only while its count is zero. The body object and the piece table
 * are looked up on first use and kept in statics from then on.
 */
using UnityEngine;
using System.Collections;
using System.Xml.Linq;
using System;
using System.Collections.Generic;

public class HidePartOfGirl : MonoBehaviour {
	
	/// <summary>
	/// Maps a model name to the names of the pieces it covers; filled only by XmlModelsPart.
	/// </summary>
	public static Dictionary<string , List<string>> dicModelsPart = new Dictionary<string, List<string>>();
	public static string imeObjektaDevojke = "Devojka_Telo_Smooth_Renamed";
	
	public static GameObject bodyGirl = null;
	public static Dictionary<string, PartGirl> dicPartsGirl;
	/// <summary>
	/// Only children named here can be hidden; a name from the XML that is absent from this array
	/// is ignored.
	/// </summary>
	private static string[] arrPartsName = new string[] {	"Glava", "Lakat_Levo", "Noga_Stopalo_Levo", "Podlaktica_Levo_C", "Podlaktica_Levo_B", "Podlaktica_Levo_A", "Saka_Levo", 
															"Noga_Koleno_Levo", "Noga_List_Levo", "Noga_Clanak_Levo", "Rame_Vrat_Levo", "Rame_Grudi_Levo", "Rame_Levo", "Noga_Prepone_Levo", 
															"Noga_Butina_Levo_Gore", "Noga_Butina_Levo_Dole", "Nadlaktica_Levo_B", "Nadlaktica_Levo_A", "Lakat_Desno", "Noga_Stopalo_Desno", 
															"Podlaktica_Desno_C", "Podlaktica_Desno_B", "Podlaktica_Desno_A", "Saka_Desno", "Noga_Koleno_Desno", "Noga_List_Desno", "Noga_Clanak_Desno", 
															"Rame_Vrat_Desno", "Rame_Grudi_Desno", "Rame_Desno", "Noga_Prepone_Desno", "Noga_Butina_Desno_Gore", "Noga_Butina_Desno_Dole", 
															"Nadlaktica_Desno_B", "Nadlaktica_Desno_A",	"Kukovi_Guza", "Stomak_Ledja_Dole", "Stomak_Ledja_Gore", "Grudi_Ledja_Dole", "Grudi_Ledja_Vrat", 
																"Ledja", "Grudi_Gore", "Grudi_Ledja_Gore", "Pazuh_Levo", "Pazuh_Desno"
													    	}; // THERE ARE THE PARTS WHICH WILL BE HIDEN
	
	public static void Disable(string name)
	{
		setActivePartForModel(name, 1);
	}
	
	public static void Enable(string name)
	{
		setActivePartForModel(name, -1);
	}
	
	/// <summary>
	/// active is +1 to hide and -1 to show. With two worn models both hiding "Glava", its count
	/// goes 0, 1, 2, and Enable on one of them leaves 1, so the piece stays hidden until the other
	/// is also enabled.
	/// </summary>
	private static void setActivePartForModel(string name, int active)
	{
		List<string> list = getListOfModelsPart(name);
		if(list != null)
		{
			foreach(string part in list)
			{	
				if(bodyGirl == null) // ONE TIME IN GAME APP
				{
					bodyGirl = GameObject.Find(imeObjektaDevojke);
				}
				
				PartGirl partGirl = getPartGirl(part);
				if(partGirl != null)
				{
					partGirl.numOfHide += active;
				}
			}
			checkAtiveSet();
		}
		else{ Debug.Log("Ne postoji model sa ovim imenom "+name);}
	}
	
	private static void checkAtiveSet()
	{
		foreach(string meshName in arrPartsName)
		{
			if(dicPartsGirl != null && dicPartsGirl.ContainsKey(meshName))
			{
				PartGirl part = dicPartsGirl[meshName];
				// Any non-zero count hides, including a negative one left by an Enable without a
				// matching Disable.
				if(part.numOfHide == 0 ) // IF NOT HAVE HIDE A PIECE SET ACTIVE = TRUE;
				{
					part.gameObject.SetActive(true);
				}
				else
				{ // IF HAVE HIDE AT LEAST ONE PART THEN HIDE OF PIECE
					part.gameObject.SetActive(false);
				}
			}
		}
	}
	
	public static List<string> getListOfModelsPart(string model)
	{
		if(dicModelsPart.ContainsKey(model))
		{
			return dicModelsPart[model];
		}
		return null;
	}
	
	public static void XmlModelsPart(string result)
	{
		XElement xmlDoc = XElement.Parse(result); // CONVERT STRING FILE TO XML FILE
		
		// PARSE VALUE 
		IEnumerable<XElement> models = xmlDoc.Elements("model");
		// Expects model elements directly under the root, each with a name attribute and
		// partToHide children carrying name attributes; a missing name attribute throws.
		foreach( XElement itemsGirl in models)
		{	
			// NAME ATTRIBUTE OF MODEL
			string nameAtribute = itemsGirl.Attribute("name").Value;
			List<string> list = new List<string>();
			
			IEnumerable<XElement> partsToHide = itemsGirl.Elements("partToHide");
			foreach( XElement partName in partsToHide)
			{	
				// NAME ATTRIBUTE OF PARTS
				string partNameAtribute = partName.Attribute("name").Value;
				list.Add(partNameAtribute);
			}
			// Add throws on a duplicate model name, so loading the same XML twice fails at its
			// first model.
			dicModelsPart.Add(nameAtribute, list);
		}
		Debug.Log("Zavrsavamo XmlModelsPart");
	}
	
	private static PartGirl getPartGirl(string name)
	{
		if(dicPartsGirl == null) // ONE TIME IN GAME APP
		{
			dicPartsGirl = new Dictionary<string, PartGirl>();
			foreach( string meshName in arrPartsName) // PLACE THERE ALL PARTS OF GIRL
			{
				if(bodyGirl == null)
				{
					bodyGirl = GameObject.Find(imeObjektaDevojke);
				}
				
				// FindChild looks only at direct children of the body; missing pieces are logged
				// and left out of the table.
				Transform tempChild = bodyGirl.transform.FindChild(meshName);
				if(tempChild != null)
				{
					PartGirl part = new PartGirl();
					part.name = meshName;
					part.gameObject = tempChild.gameObject;
					dicPartsGirl.Add(meshName, part);
				}
				else
				{
					Debug.Log("Ne postoji tempChild ------ "+meshName);
				}
			}
		}
		
		if(dicPartsGirl.ContainsKey(name))
		{
			return dicPartsGirl[name];
		}
		return null;
	}
	
}

public class PartGirl
{
	public string name;
	public int numOfHide;
	public GameObject gameObject;
	
	public PartGirl()
	{
		name = string.Empty;
		numOfHide = 0;
	}
}

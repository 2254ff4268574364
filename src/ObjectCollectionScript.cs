/*
 * Lets the player pick up clues in the crime scene. Each mouse release casts a ray from
 * Crime_Camera through the pointer. If the nearest collider hit has the name of one of the four
 * items for the level in MainMenuScript.Task, it adds one to Count, shows that item's check mark
 * and hides the item. Each level has its own name-to-slot table, so the same name can fill
 * different check slots in different levels.
 */
using UnityEngine;

public class ObjectCollectionScript : MonoBehaviour {

	/// <summary>
	/// Reused on each click and only needed inside Update.
	/// </summary>
	Ray ray;
	public Camera Crime_Camera;
	/// <summary>
	/// Check-mark objects, one per item slot. Slots 0 to 3 are used, so four entries are needed.
	/// </summary>
	public GameObject[] checks;

	/// <summary>
	/// Number of items found so far in this scene. It is static so other scripts can read it
	/// without a reference, and it is reset to 0 when this component starts.
	/// </summary>
	public static int Count;
	
	// Use this for initialization
	void Start () {
		
		Count=0;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Fires once on the frame the left button is released, not while it is held.
		if(Input.GetMouseButtonUp(0))
		{
			ray = Crime_Camera.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			// Only the first collider along the ray is tested, so an item behind another collider
			// cannot be picked.
			if(Physics.Raycast(ray,out hit))
			{
				
				// Level 1 items BOOK, PENCIL, LENS and KNIFE fill slots 0 to 3. A Task outside 1
				// to 10, such as 0, matches no branch, so nothing is counted.
				if(MainMenuScript.Task == 1)
				{
				
			
					// Names must match exactly, case included; an item renamed in the scene is
					// never counted.
					if(hit.transform.name=="BOOK")
					{
						Count++;
						checks[0].SetActive(true);
						// Deactivating the item removes it from later raycasts, so a second click
						// cannot count it twice.
						hit.transform.gameObject.SetActive(false);
					}
					
					if(hit.transform.name=="PENCIL")
					{
						Count++;
						checks[1].SetActive(true);
						hit.transform.gameObject.SetActive(false);
					}
					
					if(hit.transform.name=="LENS")
					{
						Count++;
						checks[2].SetActive(true);
						hit.transform.gameObject.SetActive(false);
					}
					
					if(hit.transform.name=="KNIFE")
					{
						Count++;
						checks[3].SetActive(true);
						hit.transform.gameObject.SetActive(false);
					}

				}


				else if(MainMenuScript.Task == 2)
				{
					
					
					if(hit.transform.name=="TOWEL")
					{
						Count++;
						checks[0].SetActive(true);
						hit.transform.gameObject.SetActive(false);
					}
					
					if(hit.transform.name=="TOOTHBRUSH")
					{
						Count++;
						checks[1].SetActive(true);
						hit.transform.gameObject.SetActive(false);
					}
					
					if(hit.transform.name=="AXE")
					{
						Count++;
						checks[2].SetActive(true);
						hit.transform.gameObject.SetActive(false);
					}
					
					if(hit.transform.name=="TISSUE")
					{
						Count++;
						checks[3].SetActive(true);
						hit.transform.gameObject.SetActive(false);
					}
				}

				else if(MainMenuScript.Task == 3)
				{
					
					
					if(hit.transform.name=="GLASS")
					{
						Count++;
						checks[0].SetActive(true);
						hit.transform.gameObject.SetActive(false);
					}
					
					if(hit.transform.name=="CANE")
					{
						Count++;
						checks[1].SetActive(true);
						hit.transform.gameObject.SetActive(false);
					}
					
					if(hit.transform.name=="PISTOL")
					{
						Count++;
						checks[2].SetActive(true);
						hit.transform.gameObject.SetActive(false);
					}
					
					if(hit.transform.name=="MAG")
					{
						Count++;
						checks[3].SetActive(true);
						hit.transform.gameObject.SetActive(false);
					}
				}

				else if(MainMenuScript.Task == 4)
				{
					
					
					if(hit.transform.name=="GUITAR")
					{
						Count++;
						checks[0].SetActive(true);
						hit.transform.gameObject.SetActive(false);
					}
					
					if(hit.transform.name=="BOTTLE")
					{
						Count++;
						checks[1].SetActive(true);
						hit.transform.gameObject.SetActive(false);
					}
					
					// BOOK fills slot 2 here and in level 6, slot 0 in levels 1 and 5, and slot 1
					// in level 10. The order of the checks objects must therefore follow each
					// level's table.
					if(hit.transform.name=="BOOK")
					{
						Count++;
						checks[2].SetActive(true);
						hit.transform.gameObject.SetActive(false);
					}
					
					if(hit.transform.name=="BAT")
					{
						Count++;
						checks[3].SetActive(true);
						hit.transform.gameObject.SetActive(false);
					}
				}

				else if(MainMenuScript.Task == 5)
				{
					
					
					if(hit.transform.name=="BOOK")
					{
						Count++;
						checks[0].SetActive(true);
						hit.transform.gameObject.SetActive(false);
					}
					
					if(hit.transform.name=="BOTTLE")
					{
						Count++;
						checks[1].SetActive(true);
						hit.transform.gameObject.SetActive(false);
					}
					
					if(hit.transform.name=="COLA")
					{
						Count++;
						checks[2].SetActive(true);
						hit.transform.gameObject.SetActive(false);
					}
					
					if(hit.transform.name=="TISSUE")
					{
						Count++;
						checks[3].SetActive(true);
						hit.transform.gameObject.SetActive(false);
					}
				}
				

				else if(MainMenuScript.Task == 6)
				{
					
					
					if(hit.transform.name=="PENCIL")
					{
						Count++;
						checks[0].SetActive(true);
						hit.transform.gameObject.SetActive(false);
					}
					
					if(hit.transform.name=="BOTTLE")
					{
						Count++;
						checks[1].SetActive(true);
						hit.transform.gameObject.SetActive(false);
					}
					
					if(hit.transform.name=="BOOK")
					{
						Count++;
						checks[2].SetActive(true);
						hit.transform.gameObject.SetActive(false);
					}
					
					if(hit.transform.name=="BAG")
					{
						Count++;
						checks[3].SetActive(true);
						hit.transform.gameObject.SetActive(false);
					}
				}

				else if(MainMenuScript.Task == 7)
				{
					
					
					if(hit.transform.name=="PISTOL")
					{
						Count++;
						checks[0].SetActive(true);
						hit.transform.gameObject.SetActive(false);
					}
					
					if(hit.transform.name=="SILENCER")
					{
						Count++;
						checks[1].SetActive(true);
						hit.transform.gameObject.SetActive(false);
					}
					
					if(hit.transform.name=="AMMO")
					{
						Count++;
						checks[2].SetActive(true);
						hit.transform.gameObject.SetActive(false);
					}
					
					if(hit.transform.name=="LETTER")
					{
						Count++;
						checks[3].SetActive(true);
						hit.transform.gameObject.SetActive(false);
					}
				}

				else if(MainMenuScript.Task == 8)
				{
					
					
					// Level 8 reuses BOTTLE, LETTER and TISSUE from earlier levels, but in
					// different slots.
					if(hit.transform.name=="BOTTLE")
					{
						Count++;
						checks[0].SetActive(true);
						hit.transform.gameObject.SetActive(false);
					}
					
					if(hit.transform.name=="LETTER")
					{
						Count++;
						checks[1].SetActive(true);
						hit.transform.gameObject.SetActive(false);
					}
					
					if(hit.transform.name=="TISSUE")
					{
						Count++;
						checks[2].SetActive(true);
						hit.transform.gameObject.SetActive(false);
					}
					
					if(hit.transform.name=="MOBILE")
					{
						Count++;
						checks[3].SetActive(true);
						hit.transform.gameObject.SetActive(false);
					}
				}

				else if(MainMenuScript.Task == 9)
				{
					
					
					if(hit.transform.name=="BRUSH")
					{
						Count++;
						checks[0].SetActive(true);
						hit.transform.gameObject.SetActive(false);
					}
					
					if(hit.transform.name=="AXE")
					{
						Count++;
						checks[1].SetActive(true);
						hit.transform.gameObject.SetActive(false);
					}
					
					if(hit.transform.name=="TISSUE")
					{
						Count++;
						checks[2].SetActive(true);
						hit.transform.gameObject.SetActive(false);
					}
					
					if(hit.transform.name=="TOWEL")
					{
						Count++;
						checks[3].SetActive(true);
						hit.transform.gameObject.SetActive(false);
					}
				}

				else if(MainMenuScript.Task == 10)
				{
					
					
					// Level 10 uses the same four names as level 4 in a different order: BOTTLE 0,
					// BOOK 1, GUITAR 2 and BAT 3, against GUITAR 0, BOTTLE 1, BOOK 2 and BAT 3
					// there.
					if(hit.transform.name=="BOTTLE")
					{
						Count++;
						checks[0].SetActive(true);
						hit.transform.gameObject.SetActive(false);
					}
					
					if(hit.transform.name=="BOOK")
					{
						Count++;
						checks[1].SetActive(true);
						hit.transform.gameObject.SetActive(false);
					}
					
					if(hit.transform.name=="GUITAR")
					{
						Count++;
						checks[2].SetActive(true);
						hit.transform.gameObject.SetActive(false);
					}
					
					if(hit.transform.name=="BAT")
					{
						Count++;
						checks[3].SetActive(true);
						hit.transform.gameObject.SetActive(false);
					}
				}



			}
		}
	}
}

using UnityEngine;
using System.Xml.Serialization;
using System.IO;

/// <summary>
/// Tile state plus its outline materials; the myProp copy is the serializable form used for saving.
/// </summary>
public class TileProperty : MonoBehaviour
{
	public MeshRenderer rendererProp;
	public bool selected = false;

	public bool onTile = false;

	public bool tileUsed = false;

	/// <summary>
	/// -1 means the tile holds no object.
	/// </summary>
	public int objectOn = -1; //what do you have on that tile! if it is -1 nothing lol

	public Material redOutline;
	public Material greenOutline;
	public Material normalOutline;
	public Material selectedOutline;

	Material cachedRed;
	Material cachedGreen;
	Material cachedNormal;
	Material cachedSelected;

	public myProp properties;

	public Quaternion objectRotation;
	public Vector3 objectPosition;

	[System.Serializable]
	public class myProp
	{
		//All tiles are the same. each of them checks if the properties are the same and if they are then fine
		public bool tileObjectUsed { get; set; }
		//Path
		public int currentObjectOn { get; set; }

		public Quaternion currentObjectOrientation { get; set; }

		public Vector3 currentObjectPosition { get; set; }
	}

	void Awake()
	{
		properties = new myProp();

		cachedRed = redOutline;
		cachedGreen = greenOutline;
		cachedNormal = normalOutline;
		cachedSelected = selectedOutline;

		TileNormal ();
	}

	//This function applies the internal values to the properties class.
	//There is a save class, that comes later, I just don't want to make it even better than this.
	public void SetValues()
	{
		properties.tileObjectUsed = tileUsed;
		properties.currentObjectOn = objectOn;

		properties.currentObjectOrientation = objectRotation;
		properties.currentObjectPosition = objectPosition;
	}

	//This function sets the properties that were loaded, we reach this funciton reaching the inner variables, else
	//the game will rune me in circles trying to get it to load the inner variables. 
	public void ReloadValues()
	{
		tileUsed = properties.tileObjectUsed;
		objectOn = properties.currentObjectOn;

		objectRotation = properties.currentObjectOrientation;
		objectPosition = properties.currentObjectPosition;
	}

	public void TiledSelected ()
	{
		rendererProp.material = cachedSelected;
	}
	public void TiledRed(){
		rendererProp.material = cachedRed;
	}

	public void TileGreen(){
		rendererProp.material = cachedGreen; 
	}

	public void TileNormal()
	{
		rendererProp.material = cachedNormal;
	}

}

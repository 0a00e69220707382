/*
 * Holds one buff icon slot; setting isEmpty stores the flag and hides the slot when empty or shows
 * it otherwise.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuffInfo : MonoBehaviour {


	public Image icon;

	public Sprite iconSprite
	{
		get
		{
			return icon.sprite;
		}
		set
		{
			icon.sprite = value;
		}
	}

	
	bool _isEmpty = true;
	public bool isEmpty
	{
		get
		{
			return _isEmpty;
		}
		set
		{
			if(value == true)
			{	
				_isEmpty = value;
				this.gameObject.SetActive(false);
			}
			else
			{
				_isEmpty = value;
				this.gameObject.SetActive(true);
			}
		}
	}
	void Start () {
		
	}
	
	
	void Update () {
		
	}
}

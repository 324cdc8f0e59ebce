/*
 * Holds four sprite lists meant to run in parallel, plus one separate sprite; at start it logs an
 * error for each list whose length differs from SpriteList.
 */
using UnityEngine;
using System.Collections.Generic;

public class RefCarte_Script : MonoBehaviour {

	public List<Sprite> SpriteList = new List<Sprite>();
	public List<Sprite> SpriteList_siofs = new List<Sprite>();
	public List<Sprite> SpriteList_zlayaf = new List<Sprite>();
	public List<Sprite> SpriteList_Zrawat = new List<Sprite>();
	public Sprite SpriteHide;

	void Start () {

		// These checks only log and never stop play or fix the lists, so mismatched lengths stay
		// as they are.
		if(SpriteList.Count != SpriteList_siofs.Count)
		{
			Debug.LogError("Error SpriteList_siofs");
		}
		if(SpriteList.Count != SpriteList_zlayaf.Count)
		{
			Debug.LogError("Error SpriteList_zlayaf");
		}
		if(SpriteList.Count != SpriteList_Zrawat.Count)
		{
			Debug.LogError("Error SpriteList_Zrawat");
		}
	}

	void Update () {
	
	}
}

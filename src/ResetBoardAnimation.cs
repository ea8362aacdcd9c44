/*
 * Turns on the title, guanzi and guanzigai objects together; nothing in this class deactivates
 * them again.
 */
using UnityEngine;

public class ResetBoardAnimation : MonoBehaviour {

	public GameObject title;
	public GameObject guanzi;
	public GameObject guanzigai;

	public void showAnimation(){
		title.SetActive (true);
		guanzi.SetActive (true);
		guanzigai.SetActive (true);
	}
}

/*
 * At Start, both in the editor and in play, applies the chosen sorting layer and order to the
 * renderer.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SetSortingLayer : MonoBehaviour {
	public	string	sortingLayerName;
	public	int		sortingOrder;
	// Use this for initialization
	void Start () {
		renderer.sortingLayerName = sortingLayerName;
		renderer.sortingOrder = sortingOrder;
	}
}

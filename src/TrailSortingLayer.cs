/*
 * At Start, copies the chosen sorting layer name and order onto this object's TrailRenderer.
 */
using UnityEngine;

public class TrailSortingLayer : MonoBehaviour {
	public	string	sortingLayerName;
	public	int		sortingOrder;
	private	TrailRenderer	trail;
	// Use this for initialization
	void Start () {
		trail = gameObject.GetComponent<TrailRenderer>();
		trail.sortingLayerName = sortingLayerName;
		trail.sortingOrder = sortingOrder;
	}
}

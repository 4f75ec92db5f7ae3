/*
 * Holds inspector-set animal entries, each a size and an array of GameObjects.
 */
using UnityEngine;

public class _tierScript : MonoBehaviour {


	[System.Serializable]
	public class Animals
	{
		public float _size;
		public GameObject[] _model;
	}


	public Animals[] _Animals; 

}

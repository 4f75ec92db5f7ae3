/*
 * Unity component whose empty Start hook gives it no runtime behaviour.
 */
using UnityEngine;

public class AddDelegate : MonoBehaviour
{
	void Start ()
	{
	
	}
}

/*
 * Maps experience to a zero-based level: an exact threshold match gives its own index, otherwise
 * the index before the first larger threshold, and experience beyond all thresholds gives the last
 * index.
 */
using UnityEngine;

public class _lvData : MonoBehaviour {
	

	public static _lvData instance;

	public float[] LvData;



	void Awake(){


		instance = this;
	}


	public int _returnLv(int _experience){


		int _lv = LvData.Length - 1;

		for (int i = 0; i < LvData.Length; i++) {



			if (_experience <= LvData [i]) {

				if (_experience == LvData [i]) {
					_lv = i;
				} else {
					_lv = i - 1;
				}

				return _lv;


			} 
		}

		return _lv;



	}




}

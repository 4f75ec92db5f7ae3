/*
 * Test hook passing the set condition number to the player's _naomiScript _passEffect.
 */
using UnityEngine;

public class _testCombat : MonoBehaviour {

	public GameObject _target;
	public int _condition;

	public void _applyCondition()
	{
		Player.instance.GetComponent<_naomiScript>()._passEffect(_condition);
	}
}

/*
 * The on-screen stick. Holding it sets UsingJoystick of the scene's mover (Player, or the prototype
 * _player), which runs while it is set;
 * dragging gives Horizontal and Vertical in -1..1 from the pointer's place relative to the
 * stick, a full deflection being _radius away.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class VirtualJoystick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler {

	public float _radius = 100f;
	public bool nejc;

	private Vector2 _input;

	public void OnPointerDown(PointerEventData eventData){

		nejc = true;
		OnDrag (eventData);
		_setMover (true);
	}

	public void OnDrag(PointerEventData eventData){

		_input = new Vector2 ((eventData.position.x - transform.position.x) / _radius, (eventData.position.y - transform.position.y) / _radius);

		float _length = _input.magnitude;
		if (_length > 1f) {
			_input = new Vector2 (_input.x / _length, _input.y / _length);
		}
	}

	public void OnPointerUp(PointerEventData eventData){

		nejc = false;
		_input = new Vector2 (0f, 0f);
		_setMover (false);
	}

	void _setMover(bool _using){

		if (Player.instance != null) Player.instance.UsingJoystick = _using;
		if (_player.instance != null) _player.instance.UsingJoystick = _using;
	}

	public float Horizontal(){

		return _input.x;
	}

	public float Vertical(){

		return _input.y;
	}
}

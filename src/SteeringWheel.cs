using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On-screen steering wheel: the player presses it and drags around its centre. The turn is
/// clamped to maxAngle either way and eases back to straight when let go.
/// </summary>
public class SteeringWheel : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{
	public RectTransform wheel;
	private const float maxAngle = 180f;
	private const float returnSpeed = 360f;

	private float angle;
	private float pointerAngle;
	private bool held;

	/// <summary>
	/// -1 full left to 1 full right; a clockwise turn is a negative angle, so it steers right.
	/// </summary>
	public float SteeringWheelValue
	{
		get { return -angle / maxAngle; }
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		held = true;
		pointerAngle = PointerAngle(eventData.position);
	}

	/// <summary>
	/// The wheel turns by as much as the pointer went round its centre since the last event.
	/// </summary>
	public void OnDrag(PointerEventData eventData)
	{
		float a = PointerAngle(eventData.position);
		angle = Mathf.Clamp(angle + Mathf.DeltaAngle(pointerAngle, a), -maxAngle, maxAngle);
		pointerAngle = a;
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		held = false;
	}

	void Update()
	{
		if(!held)
			angle = Mathf.MoveTowards(angle, 0f, returnSpeed * Time.deltaTime);
		wheel.rotation = Quaternion.Euler(0f, 0f, angle);
	}

	float PointerAngle(Vector2 pos)
	{
		return Mathf.Atan2(pos.y - wheel.position.y, pos.x - wheel.position.x) * Mathf.Rad2Deg;
	}
}

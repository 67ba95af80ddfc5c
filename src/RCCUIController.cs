using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Controles button-based incremental virtual controller axis. Usually no need to edit this.
/// </summary>
public class RCCUIController : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	public float input = 0f;
	public float sensitivity = 3f;
	bool pressing;

	public void OnPointerDown(PointerEventData eventData) {
		pressing = true;
	}

	public void OnPointerUp(PointerEventData eventData) {
		pressing = false;
	}

	void Update (){

		// Held input rises toward 1 and released input falls back to 0. At sensitivity 3, a full
		// swing takes about a third of a second.
		if (pressing)
			input += Time.deltaTime * sensitivity;
		else
			input -= Time.deltaTime * sensitivity;

		if (input < 0f)
			input = 0f;

		if (input > 1f)
			input = 1f;

	}

}

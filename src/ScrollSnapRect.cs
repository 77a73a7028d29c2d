using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Paged horizontal view of the hero pages 0, 1, 2. Page p stands at container x = -p * pageWidth.
/// Only the first availablePages pages can be reached, by dragging or by setLerpToPage.
/// </summary>
public class ScrollSnapRect : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler {

	public Transform container;
	public float pageWidth = 720f;
	public float lerpSpeed = 10f;

	private int availablePages = 1;
	private bool isDrag;
	private bool isLerp;
	private float lerpTo;
	private float dragStartX;
	private float pointerStartX;

	void Update () {
		if (isLerp && !isDrag) {
			Vector3 p = container.localPosition;
			p.x += (lerpTo - p.x) * Mathf.Max (0.1f, lerpSpeed * Time.deltaTime);
			// Close enough: snap on the page and stop.
			if ((p.x - lerpTo) * (p.x - lerpTo) < 0.25f) {
				p.x = lerpTo;
				isLerp = false;
			}
			container.localPosition = p;
		}
	}

	/// <summary>
	/// The page nearest to where the view stands.
	/// </summary>
	public int GetCurrentPage () {
		int page = (int)System.Math.Round (-container.localPosition.x / pageWidth);
		return System.Math.Clamp (page, 0, availablePages - 1);
	}

	public bool GetisDrag () {
		return isDrag;
	}

	/// <summary>
	/// Moves the view smoothly to the page over the next frames; a locked page goes to the last
	/// open one.
	/// </summary>
	public void setLerpToPage (int page) {
		lerpTo = -System.Math.Clamp (page, 0, availablePages - 1) * pageWidth;
		isLerp = true;
	}

	/// <summary>
	/// Makes the first count pages reachable.
	/// </summary>
	public void updateScollSnap (int count) {
		availablePages = count;
	}

	public void OnBeginDrag (PointerEventData eventData) {
		isDrag = true;
		isLerp = false;
		dragStartX = container.localPosition.x;
		pointerStartX = eventData.position.x;
	}

	public void OnDrag (PointerEventData eventData) {
		Vector3 p = container.localPosition;
		p.x = System.Math.Clamp (dragStartX + eventData.position.x - pointerStartX, -(availablePages - 1) * pageWidth, 0f);
		container.localPosition = p;
	}

	/// <summary>
	/// On release the view settles on the nearest reachable page.
	/// </summary>
	public void OnEndDrag (PointerEventData eventData) {
		isDrag = false;
		setLerpToPage (GetCurrentPage ());
	}
}

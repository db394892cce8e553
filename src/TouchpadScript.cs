/*
 * Turns drags that start inside touchpadBase into camera look rotation. Two input paths feed the
 * same state. HandleTouchpadInput polls Input.GetTouch(0) every frame, and the EventSystem
 * handlers OnPointerDown, OnDrag and OnPointerUp do the same work for pointers. Each path locks
 * onto one finger id and adds to yaw and pitch from the position change, scaled by the
 * controller's sensitivity and the frame time. It then writes an absolute local rotation to
 * playerCamera. Releasing the tracked finger clears the lock.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class TouchpadScript : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
  public RectTransform touchpadBase;
  public Camera playerCamera;
  public FirstPersonController fpsController;

  private Vector2 previousTouchPosition;
  private bool isTouching;
  private bool isFirstTouch;
  /// <summary>
  /// A value of -1 means no finger is tracked; both input paths set it on press and reset it on
  /// release.
  /// </summary>
  private int touchId = -1;
  private float sensitivity;
  /// <summary>
  /// Yaw and pitch build up across drags, so each new drag continues from the last angle. Because
  /// both start at zero, the first drag replaces whatever local rotation the camera started with.
  /// </summary>
  private float yawRotation = 0f;
  private float pitchRotation = 0f;

  void Start()
  {
    // FirstPersonController'dan sensitivity değerini al
    if (fpsController != null)
    {
      // The value is cached here, and both drag paths read it again before each move, so changes
      // made at runtime take effect.
      sensitivity = fpsController.sensitivity;
    }
    else
    {
      Debug.LogError("FirstPersonController referansı eksik.");
    }
  }

  void Update()
  {
    HandleTouchpadInput();
  }

  void HandleTouchpadInput()
  {
    if (Input.touchCount > 0)
    {
      Touch touch = Input.GetTouch(0);

      // İlk dokunmayı kontrol et
      if (touch.phase == TouchPhase.Began)
      {
        // isFirstTouch stops a second Began from re-anchoring the drag while a finger is already
        // tracked. Only the touch at index 0 is polled.
        if (!isFirstTouch && IsPointerOnTouchpad(touch.position))
        {
          isTouching = true;
          previousTouchPosition = touch.position;
          touchId = touch.fingerId;
          isFirstTouch = true;
        }
        else if (isTouching && touch.fingerId != touchId)
        {
          // Eğer aynı dokunma başkalarına sekirse, tekrar kontrol et
          return;
        }
      }

      if (touch.phase == TouchPhase.Moved && isTouching && touch.fingerId == touchId)
      {
        Vector2 touchPosition = touch.position;
        Vector2 delta = touchPosition - previousTouchPosition;

        // FirstPersonController sensitivity değerini al
        if (fpsController != null)
        {
          sensitivity = fpsController.sensitivity;
        }

        // Kendi rotasyon duyarlılığını belirle
        float mouseX = delta.x * sensitivity * Time.deltaTime;
        float mouseY = delta.y * sensitivity * Time.deltaTime;

        yawRotation += mouseX;
        // Pitch is subtracted so that dragging up (positive y) tilts the camera up. It is clamped
        // to ±90 degrees so the view cannot flip over, while yaw has no limit.
        pitchRotation -= mouseY;
        pitchRotation = Mathf.Clamp(pitchRotation, -90f, 90f);

        // Roll is set to zero, and the whole local rotation is replaced on each move.
        playerCamera.transform.localRotation = Quaternion.Euler(
            pitchRotation,
            yawRotation,
            0f
        );

        previousTouchPosition = touchPosition;
      }

      // Only Ended releases the lock; a touch that ends in Canceled keeps its finger id tracked.
      if (touch.phase == TouchPhase.Ended && touch.fingerId == touchId)
      {
        isTouching = false;
        touchId = -1;
        isFirstTouch = false;
      }
    }
  }

  /// <summary>
  /// Mirrors the press logic of the polled path for EventSystem pointers, keyed on pointerId. Both
  /// paths write the same fields, so a press that one path records is seen by the other as already
  /// tracked.
  /// </summary>
  public void OnPointerDown(PointerEventData eventData)
  {
    if (!isTouching && IsPointerOnTouchpad(eventData.position))
    {
      isTouching = true;
      previousTouchPosition = eventData.position;
      touchId = eventData.pointerId;
      isFirstTouch = true;
    }
    else if (isTouching)
    {
      // Eğer aynı dokunma başkalarına sekirse, tekrar kontrol et
      if (eventData.pointerId != touchId)
      {
        return;
      }
    }
  }

  public void OnDrag(PointerEventData eventData)
  {
    if (isTouching && eventData.pointerId == touchId)
    {
      Vector2 touchPosition = eventData.position;
      Vector2 delta = touchPosition - previousTouchPosition;

      // FirstPersonController sensitivity değerini al
      if (fpsController != null)
      {
        sensitivity = fpsController.sensitivity;
      }

      // Kendi rotasyon duyarlılığını belirle
      float mouseX = delta.x * sensitivity * Time.deltaTime;
      float mouseY = delta.y * sensitivity * Time.deltaTime;

      yawRotation += mouseX;
      pitchRotation -= mouseY;
      pitchRotation = Mathf.Clamp(pitchRotation, -90f, 90f);

      playerCamera.transform.localRotation = Quaternion.Euler(
          pitchRotation,
          yawRotation,
          0f
      );

      previousTouchPosition = touchPosition;
    }
  }

  public void OnPointerUp(PointerEventData eventData)
  {
    // Releasing any other pointer leaves the tracked finger in place.
    if (eventData.pointerId == touchId)
    {
      isTouching = false;
      touchId = -1;
      isFirstTouch = false;
    }
  }

  /// <summary>
  /// Converts the screen point into touchpadBase's local space and tests it against the rect. The
  /// null camera is the one used for Screen Space Overlay canvases.
  /// </summary>
  private bool IsPointerOnTouchpad(Vector2 screenPosition)
  {
    Vector2 localPosition;
    RectTransformUtility.ScreenPointToLocalPointInRectangle(
        touchpadBase,
        screenPosition,
        null,
        out localPosition
    );

    return touchpadBase.rect.Contains(localPosition);
  }
}

using UnityEngine;
using UnityEngine.EventSystems;

public class DragThreshold : MonoBehaviour
{

    private const float inchToCm = 2.54f;
    EventSystem eventSystem;
    [SerializeField]
    float dragThresholdCM = .5f;

    //Simple function that sets the drag threshold
    void SetDragThreshold()
    {
        // If no EventSystem exists yet at Awake, the threshold is left unchanged.
        eventSystem = EventSystem.current;
        if (eventSystem != null)
        {
            // Converts cm to pixels: 0.5 × 326 dpi / 2.54 ≈ 64 px. Screen.dpi is 0 when unknown,
            // which makes the threshold 0.
            eventSystem.pixelDragThreshold = (int)(dragThresholdCM * Screen.dpi / inchToCm);
        }
    }

    //Call the function when the game starts
    void Awake()
    {
        SetDragThreshold();
    }
}

/*
 * Cycles through the ToggelItem children found at Start and leaves one of them active. Each
 * pointer release hides the current item, advances the index with wraparound, shows the next item
 * and raises OnValueChange with the new index. The SelctedItem setter jumps to an index and
 * reapplies visibility without raising the event.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class ToggleGroup : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public delegate void ValueChange(int value);
    public event ValueChange OnValueChange;

    public delegate void InitializeDelegate();
    public event InitializeDelegate Reset;

    ToggelItem[] m_ToggelItems;
    int m_CurrentItem;

    public int SelctedItem
    {
        get
        {
            return m_CurrentItem;
        }
        set
        {
            // Ignored before Start has collected the items, and ignored for any index at or beyond
            // the item count.
            if (m_ToggelItems == null)
            {
                return;
            }
            if (value >= m_ToggelItems.Length)
            {
                return;
            }
            m_CurrentItem = value;
            ResetItems();
        }
    }
    // Use this for initialization
    void Start()
    {
        m_ToggelItems = GetComponentsInChildren<ToggelItem>();

        if (m_ToggelItems != null && m_ToggelItems.Length != 0)
        {
            ResetItems();

            // Reset is raised only when at least one item exists, and only after the starting item
            // has been shown.
            if (Reset != null)
            {
                Reset();
            }
        }
    }


    public void OnPointerDown(PointerEventData eventData)
    {
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        UpdateToggelItem();
    }
    public void UpdateToggelItem()
    {
        if (m_ToggelItems != null && m_ToggelItems.Length != 0)
        {
            // The post-increment hides the old item first; for example, with 3 items at index 2,
            // item 2 is hidden, the index becomes 3 and wraps to 0.
            m_ToggelItems[m_CurrentItem++].gameObject.SetActive(false);

            if (m_CurrentItem == m_ToggelItems.Length)
            {
                m_CurrentItem = 0;
            }

            m_ToggelItems[m_CurrentItem].gameObject.SetActive(true);
            if (OnValueChange != null)
            {
                OnValueChange(m_CurrentItem);
            }
        }
    }
    /// <summary>
    /// Hides every item and then shows the current one; items must exist and the index must be in
    /// range.
    /// </summary>
    public void ResetItems()
    {
        for (int _cont = 0; _cont < m_ToggelItems.Length; _cont++)
        {
            m_ToggelItems[_cont].gameObject.SetActive(false);
        }
        m_ToggelItems[m_CurrentItem].gameObject.SetActive(true);
    }

}

/*
 * Base for one inventory cell. Show stores the data before calling the subclass hooks SetIcon and
 * GetName, which read that stored data, so the assignment must come first. The index is a slot
 * number kept for callers, while Hide and SetSelected only toggle objects.
 */
using UnityEngine;

public abstract class BaseInventoryItemView : MonoBehaviour
{
    public tk2dSprite iconSprite;

    public tk2dTextMesh lbName;

    public GameObject objSelected;

    protected BaseCollectedData collectedData;

    private int viewIndex;

    protected abstract void SetIcon();

    protected abstract string GetName();

    public virtual void Show(BaseCollectedData collectedData)
    {
        gameObject.SetActive(true);

        this.collectedData = collectedData;

        SetIcon();
        lbName.text = GetName();
    }

    public void SetIndex (int index)
    {
        viewIndex = index;
    }

    public int GetIndex ()
    {
        return viewIndex;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public virtual void SetSelected(bool isSelected)
    {
        objSelected.SetActive(isSelected);
    }
}

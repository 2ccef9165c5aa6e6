/*
 * Fills one row of item cells from a data array; cells past the array's end or with a null entry
 * are hidden, so short or sparse rows leave gaps.
 */
using UnityEngine;

public class BaseInventoryRowView : MonoBehaviour
{
    public BaseInventoryItemView[] itemViews;

    public void SetRowData(BaseCollectedData[] rowData)
    {
        gameObject.SetActive(true);

        for (var i = 0; i < itemViews.Length; i++)
        {
            if (i < rowData.Length && rowData[i] != null)
                itemViews[i].Show(rowData[i]);
            else
                itemViews[i].Hide();
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}

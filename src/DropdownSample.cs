/*
 * On a button click, writes the selected indices of both dropdowns to a text label, or an error
 * message when the placeholder dropdown has no selection.
 */
using TMPro;
using UnityEngine;

public class DropdownSample : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI text;
    [SerializeField]
    private TMP_Dropdown dropdownWithoutPlaceholder;
    [SerializeField]
    private TMP_Dropdown dropdownWithPlaceholder;

    public void OnButtonClick()
    {
        // Only the placeholder dropdown is checked; the other dropdown's index is printed as it
        // is.
        text.text = dropdownWithPlaceholder.value > -1 // The value is set to -1 if no option is selected.
            ? "Selected values:\n"
              + dropdownWithoutPlaceholder.value + " - " + dropdownWithPlaceholder.value
            : "Error: Please make a selection";
    }
}

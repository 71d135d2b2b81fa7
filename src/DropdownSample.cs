/*
 * Button handler that writes both dropdowns' selected indices to the text, or an error while the
 * placeholder dropdown's value is -1 or below.
 */
using UnityEngine;
using TMPro;

public class DropdownSample : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI text = default;

    [SerializeField]
    private TMP_Dropdown dropdownWithoutPlaceholder = default;

    [SerializeField]
    private TMP_Dropdown dropdownWithPlaceholder = default;

    public void OnButtonClick()
    {
        text.text = dropdownWithPlaceholder.value <= -1 ? "Error: Please make a selection" : $"Selected values:\n{dropdownWithoutPlaceholder.value} - {dropdownWithPlaceholder.value}";
    }
}

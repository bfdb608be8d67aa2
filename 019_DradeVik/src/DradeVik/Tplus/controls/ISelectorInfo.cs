/*
 * One row of a CheckedListSettingsControl: the id its check state is stored under, the text
 * shown, the state used when nothing is stored, and whether the row heads a group.
 */
namespace DradeVik.Tplus.controls
{
    public interface ISelectorInfo
    {
        string CheckBoxId { get; }

        string CheckBoxName { get; set; }

        bool DefaultChecked { get; set; }

        bool GroupHeader { get; set; }
    }
}

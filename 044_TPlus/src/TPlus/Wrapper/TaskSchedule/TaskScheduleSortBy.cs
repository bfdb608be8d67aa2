/*
 * Lists the sort orders available for task schedule listings.
 */
namespace TPlus.Wrapper.TaskSchedule
{
    public enum TaskScheduleSortBy
    {
        Unsorted,
        Time,
        Name,
        StatusAndName
    }
}

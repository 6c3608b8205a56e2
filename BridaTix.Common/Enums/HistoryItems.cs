/*
 * Time spans for call history lists; Today is 0 and Yesterday 1.
 */
namespace BridaTix.Common.Enums
{
    public enum HistoryItems
    {
        Today,
        Yesterday,
        OneWeekAgo = 7,
        OneMonthAgo = 30,
        FromBeginning = 9999999,
        
    }
    
    
}

/*
 * Declares one Read method that takes a resource ID, a ticker symbol and headline text.
 */
namespace LormeLor
{
    public interface INewsStoryReader
    {
        void Read(string resourceID, string tickerSymbol, string headLineText);
    }
}

/*
 * Declares one parameterless cleanup method, NewsTradeCleanup, for implementers to provide.
 */
namespace LormeLor
{
    public interface INewsTradeCleanable
    {
        void NewsTradeCleanup();
    }
}

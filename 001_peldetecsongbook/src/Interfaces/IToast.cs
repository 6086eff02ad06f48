/*
 * Platform hook for short or long toast messages, resolved through DependencyService.
 */
namespace peldetec.songbook.Interfaces
{
    public interface IToast
    {
        void ShortToast(string message);
        void LongToast(string message);
    }
}

/*
 * Status bar messages share a base that holds the text; the error and info subclasses add only
 * their type, so consumers tell them apart by type.
 */
namespace CYTENIA.Advance.TDP.DT.StatusBar
{
    public abstract class StatusMessage
    {
        protected StatusMessage(string text)
        {
            Text = text;
        }

        public string Text { get; private set; }
    }

    public class ErrorStatusMessage : StatusMessage
    {
        public ErrorStatusMessage(string text) : base(text)
        { }
    }

    public class InfoStatusMessage : StatusMessage
    {
        public InfoStatusMessage(string text) : base(text)
        {
        }
    }
}

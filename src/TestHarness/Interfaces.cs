/*
 * Declares the contracts for a runnable test, a tagged logger that writes to files, an id-and-body
 * message, and a generator handing out inputs in turn.
 */
namespace TestHarness
{
    public interface ITest
    {
        bool test();
    }

    public interface ILogger
    {
        void log(string tag, string body);
        void write(string fileName);
        void writeErrors();
    }

    public interface IMessage
    {
        string id { get; set; }
        string body { get; set; }
    }

    public interface ITestVectorGenerator
    {
        bool attach(string fileName);
        string nextString();
        IMessage nextMessage();
        object nextObject();
    }
}

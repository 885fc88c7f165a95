/*
 * Holds one message as a settable id and body, exposed through IMessage.
 */
namespace TestHarness
{
  public class Message : IMessage
  {
    private string id_;
    private string body_;
    public string id { get { return id_; } set { id_ = value; } }
    public string body { get { return body_; } set { body_ = value; } }
  }
}

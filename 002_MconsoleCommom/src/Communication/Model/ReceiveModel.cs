/*
 * Holds the JSON shape that HttpSession.Send parses from a response: Key becomes the event's id,
 * and Data, read by Json.NET from a Base64 string, is rebuilt into a DataFrame.
 */
namespace Mconsole.Commom.Communication.Model
{
    public class ReceiveModel
    {
        public string Key
        {
            get;
            set;
        }

        public byte[] Data
        {
            get;
            set;
        }

        public Enum_ReceiveType Type
        {
            get;
            set;
        }
    }
}

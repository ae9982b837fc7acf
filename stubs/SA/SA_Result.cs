// Stand-in for the Android plug-in's result templates (SA.Foundation.Templates): success or an error.
namespace SA.Foundation.Templates
{
    public class SA_Error
    {
        public SA_Error(int code, string message)
        {
            Code = code;
            Message = message;
        }

        public int Code { get; private set; }
        public string Message { get; private set; }
        public string FullMessage
        {
            get { return Code + "::" + Message; }
        }
    }

    public interface SA_iResult
    {
        bool IsSucceeded { get; }
        SA_Error Error { get; }
    }

    public class SA_Result : SA_iResult
    {
        public SA_Result()
        {
        }

        public SA_Result(SA_Error error)
        {
            Error = error;
        }

        public SA_Error Error { get; private set; }
        public bool IsSucceeded
        {
            get { return Error == null; }
        }
    }
}

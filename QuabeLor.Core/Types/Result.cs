namespace QuabeLor.Core.Types
{
    /// <summary>The outcome of an operation: Ok, a message and an optional value.</summary>
    public class Result
    {
        public bool Ok { get; set; }
        public string Message { get; set; }
        public object Value { get; set; }

        public static Result NewOk(object value = null, string message = null)
        {
            return new Result { Ok = true, Value = value, Message = message };
        }

        public static Result Error(string message)
        {
            return new Result { Ok = false, Message = message };
        }

        public override string ToString()
        {
            return (Ok ? "Ok" : "Error") + (string.IsNullOrEmpty(Message) ? "" : ": " + Message) + (Value == null ? "" : " (" + Value + ")");
        }
    }

    /// <summary>The outcome of an operation that gives a value of type T.</summary>
    public class Result<T>
    {
        public bool Ok { get; set; }
        public string Message { get; set; }
        public T Value { get; set; }

        public static Result<T> NewOk(T value, string message = null)
        {
            return new Result<T> { Ok = true, Value = value, Message = message };
        }

        public static Result<T> Error(string message)
        {
            return new Result<T> { Ok = false, Message = message };
        }

        public override string ToString()
        {
            return (Ok ? "Ok" : "Error") + (string.IsNullOrEmpty(Message) ? "" : ": " + Message) + (Value == null ? "" : " (" + Value + ")");
        }
    }
}

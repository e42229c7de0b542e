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

        public static Result<T> NewOk<T>(T value, string message = null)
        {
            return Result<T>.NewOk(value, message);
        }

        public static Result Error()
        {
            return Error(null);
        }

        public static Result Error(string message)
        {
            return new Result { Ok = false, Message = message };
        }

        public static Result<T> Error<T>(string message)
        {
            return Result<T>.Error(message);
        }

        public static Result<T> Error<T>(T value, string message)
        {
            return new Result<T> { Ok = false, Value = value, Message = message };
        }

        /// <summary>Whether the operation failed (its data did not validate or could not be written).</summary>
        [System.Web.Script.Serialization.ScriptIgnore]
        public bool FailValidation
        {
            get { return !Ok; }
        }

        /// <summary>The messages of the failure, joined by the separator.</summary>
        public string Validate(string separator)
        {
            return string.Join(separator, (Message ?? "").Split(new[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries));
        }

        public override string ToString()
        {
            return (Ok ? "Ok" : "Error") + (string.IsNullOrEmpty(Message) ? "" : ": " + Message) + (Value == null ? "" : " (" + Value + ")");
        }
    }

    /// <summary>The outcome of an operation that gives a value of type T (also a Result, whose Value is the same value).</summary>
    public class Result<T> : Result
    {
        /// <summary>Hidden from MVC's JSON writer, which writes the base Value (the same value) once.</summary>
        [System.Web.Script.Serialization.ScriptIgnore]
        public new T Value
        {
            get { return base.Value is T ? (T)base.Value : default(T); }
            set { base.Value = value; }
        }

        public static Result<T> NewOk(T value, string message = null)
        {
            return new Result<T> { Ok = true, Value = value, Message = message };
        }

        public new static Result<T> Error(string message)
        {
            return new Result<T> { Ok = false, Message = message };
        }
    }
}

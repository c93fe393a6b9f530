// Stand-in for the maker's framework (Welririx.Core): the outcome of an operation.
namespace Welririx.Core
{
    public enum ResultSeverity { Information, Warning, Error }

    public class Result
    {
        public bool IsSuccess { get; private set; }
        public bool IsNoDataFound { get; private set; }
        public ResultSeverity Severity { get; private set; }
        public string Message { get; private set; }

        public static Result Success { get { return new Result { IsSuccess = true }; } }
        public static Result NoDataFound { get { return new Result { IsSuccess = true, IsNoDataFound = true }; } }

        public static Result Failure(string message)
        {
            return new Result { IsSuccess = false, Severity = ResultSeverity.Error, Message = message };
        }

        public static Result operator +(Result a, Result b)
        {
            if (a == null) return b;
            if (b == null) return a;
            return new Result
            {
                IsSuccess = a.IsSuccess && b.IsSuccess,
                IsNoDataFound = a.IsNoDataFound || b.IsNoDataFound,
                Severity = a.Severity > b.Severity ? a.Severity : b.Severity,
                Message = a.Message ?? b.Message
            };
        }
    }
}

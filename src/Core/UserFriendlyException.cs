using System.Net;
using CYBEREL.DomainModel.Core.Enums;

namespace CYBEREL.DomainModel.Core.CustomExceptions
{
    /// <summary>
    /// An error whose message may be shown to the user, with the HTTP status it stands for.
    /// </summary>
    public class UserFriendlyException : Exception
    {
        public UserFriendlyException(string message, HttpStatusCode statusCode, EnumMessageShowType showType, bool isError)
            : base(message)
        {
            StatusCode = statusCode;
            ShowType = showType;
            IsError = isError;
        }

        public HttpStatusCode StatusCode { get; }

        public EnumMessageShowType ShowType { get; }

        public bool IsError { get; }

        /// <summary>
        /// Builds the exception; the caller throws it.
        /// </summary>
        public static UserFriendlyException Error(string message, HttpStatusCode statusCode, EnumMessageShowType showType, bool isError)
        {
            return new UserFriendlyException(message, statusCode, showType, isError);
        }
    }
}

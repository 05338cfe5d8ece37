/*
 * Base exception for this layer. It pairs the standard message and optional inner exception with
 * an integer error code that callers can read or overwrite later.
 */
using System;

namespace Garlevik.Xcmp.Exceptions {

	public class XcmpException : Exception
	{
		int _errorCode;
		
		public XcmpException(String message, int errorCode) : base(message)
		{
			_errorCode = errorCode;
		}

		public XcmpException(String message, int errorCode, Exception innerException) : base(message, innerException)
		{
			_errorCode = errorCode;
		}

		public int ErrorCode
		{
			get {
				return _errorCode;
			}

			set {
				_errorCode = value;
			}
		}
	}
}

/*
 * Thrown by TmpController.Connect for a port outside 0–65535. All constructors pass straight to
 * Exception, including the protected serialization one.
 */
using System;
using System.Runtime.Serialization;

namespace Garlevik.Tmp
{
	[Serializable]
	public class PortOutOfRangeException : Exception
	{
		public PortOutOfRangeException()
			: base()
		{
		}

		public PortOutOfRangeException(String message)
			: base(message)
		{
		}

		public PortOutOfRangeException(String message, Exception inner)
			: base(message, inner)
		{			
		}

		protected PortOutOfRangeException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}

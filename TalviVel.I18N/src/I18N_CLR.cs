/*
 * Wraps natively allocated message objects and provides a severity-filtered logger and a
 * process-wide list of shutdown handlers. Each I18N_Message constructor gets raw memory from
 * NativeModule.@new and builds the native message in it, freeing the memory if that construction
 * throws. Most overloads then set a severity or add parameters, and Dispose later destroys and
 * frees the message. I18NLogger decides whether to pass a message by comparing severities as
 * ordered integers. ModuleUninitializer keeps one shared instance that collects handlers under a
 * lock and runs them when the application domain unloads or the process exits.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Security;
using System.Threading;
using System.Security.Permissions;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace TalviVel.I18N
{
	/// <summary>
	/// Values rise from 0 to 5, and I18NLogger.Log filters on this numeric order, so reordering or
	/// renumbering members changes which messages pass.
	/// </summary>
	public enum I18NSeverity
	{
		D = 0,
		I = 1,
		W = 2,
		E = 3,
		F = 4,
		S = 5,
	}

	public class I18NLogger: IDisposable
	{
		private I18NSeverity severityFilter;

		public I18NLogger(I18NSeverity _severityFilter)
		{
			this.severityFilter = _severityFilter;
		}

		/// <summary>
		/// Defaults the filter to I (1), so only D (0) falls below it.
		/// </summary>
		public I18NLogger() : this(I18NSeverity.I)
		{
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool Log(string message, I18NSeverity severity)
		{
			// Passes a severity at or above the filter; with filter I (1), W (2) gives true and D
			// (0) gives false. The message text plays no part in the decision.
			return severity >= this.severityFilter;
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}

	public class I18NException: ApplicationException
	{
		public I18NException(string message, Exception innerException) : base(message, innerException)
		{
		}

		public I18NException(string message) : base(message)
		{
		}

		public I18NException()
		{
		}
	}

	public partial class I18N_Message: IDisposable
	{
		private static I18NLogger logger;

		public unsafe I18N_Message(int id, I18NSeverity severity, object[] @params)
		{
			// The memory is sized to the native Message struct, and the same size is passed back
			// to delete when the memory is freed.
			I18NMessage.Message* memory = (I18NMessage.Message*)NativeModule.@new((uint)sizeof(I18NMessage.Message));
			bool constructed = false;
			try
			{
				// If ConstructMessage throws, constructed stays false and the finally block
				// returns the raw memory; on success the message field owns it until Dispose.
				this.message = memory != null ? NativeModule.ConstructMessage(memory, id) : null;
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					NativeModule.delete(memory, (uint)sizeof(I18NMessage.Message));
				}
			}
			// The severity is stored in the native field as its integer value after the message is
			// constructed.
			this.message->severity_ = (int)severity;
			this.AddParameters(@params);
		}

		public unsafe I18N_Message(int id, object[] @params)
		{
			I18NMessage.Message* memory = (I18NMessage.Message*)NativeModule.@new((uint)sizeof(I18NMessage.Message));
			bool constructed = false;
			try
			{
				this.message = memory != null ? NativeModule.ConstructMessage(memory, id) : null;
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					NativeModule.delete(memory, (uint)sizeof(I18NMessage.Message));
				}
			}
			// I18NSeverity.I is the same default the parameterless logger uses.
			this.message->severity_ = (int)I18NSeverity.I;
			this.AddParameters(@params);
		}

		public unsafe I18N_Message(int id, I18NSeverity severity)
		{
			I18NMessage.Message* memory = (I18NMessage.Message*)NativeModule.@new((uint)sizeof(I18NMessage.Message));
			bool constructed = false;
			try
			{
				// This overload passes the severity to the native constructor instead of assigning
				// the field afterwards, and it adds no parameters.
				this.message = memory != null ? NativeModule.ConstructMessage(memory, id, (I18NMessage.MessageSeverity)severity) : null;
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					NativeModule.delete(memory, (uint)sizeof(I18NMessage.Message));
				}
			}
		}

		public unsafe I18N_Message(int id)
		{
			I18NMessage.Message* memory = (I18NMessage.Message*)NativeModule.@new((uint)sizeof(I18NMessage.Message));
			bool constructed = false;
			try
			{
				this.message = memory != null ? NativeModule.ConstructMessage(memory, id) : null;
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					NativeModule.delete(memory, (uint)sizeof(I18NMessage.Message));
				}
			}
			this.message->severity_ = (int)I18NSeverity.I;
		}

		public unsafe I18N_Message()
		{
			I18N_Message.logger = null;
			I18NMessage.Message* memory = (I18NMessage.Message*)NativeModule.@new((uint)sizeof(I18NMessage.Message));
			bool constructed = false;
			try
			{
				this.message = memory != null ? NativeModule.ConstructMessage(memory) : null;
				constructed = true;
			}
			finally
			{
				if (!constructed)
				{
					NativeModule.delete(memory, (uint)sizeof(I18NMessage.Message));
				}
			}
		}

		/// <summary>
		/// The logger is held in a static field, so one logger is shared by every message instance.
		/// </summary>
		public static void SetLogger(I18NLogger _logger)
		{
			I18N_Message.logger = _logger;
		}

		protected unsafe virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			// The native message is destroyed and freed once; a second call finds it null.
			if (this.message != null)
			{
				NativeModule.DestroyMessage(this.message);
				NativeModule.delete(this.message, (uint)sizeof(I18NMessage.Message));
				this.message = null;
			}
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Points to the native message this object owns; it is null after Dispose or when
		/// allocation returned null.
		/// </summary>
		private unsafe I18NMessage.Message* message;
	}
}
namespace TalviVel.csl
{
	/// <summary>
	/// Holds a version number and a flag given at construction; Dispose has nothing to release.
	/// </summary>
	public class TaskData: IDisposable
	{
		public TaskData(int vvcversion, [MarshalAs(UnmanagedType.U1)] bool ansi)
		{
			this.vvcversion_ = vvcversion;
			this.ansi_ = ansi;
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		private int vvcversion_;

		private bool ansi_;
	}
}
namespace TalviVel.I18N
{
	public partial class I18NTranslator: IDisposable
	{
		public I18NTranslator(string languageID, string storesLocation)
		{
			// A null languageID, as passed by the other constructor, is handed on to Initialize
			// unchanged.
			this.Initialize(languageID, storesLocation);
		}

		public I18NTranslator(string storesLocation)
		{
			this.Initialize(null, storesLocation);
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
		}

		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		private unsafe I18NTranslation.TranslationEngine* engine;
	}
}

namespace TalviVel.I18N
{
	public class ManagedWrapper
	{
		public static int Initialize()
		{
			int result = 0;
			try
			{
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex);
				result = 1;
			}
			return result;
		}

		public static int Terminate()
		{
			int result = 0;
			try
			{
			}
			catch (Exception ex)
			{
				Console.WriteLine(ex);
				result = 1;
			}
			return result;
		}
	}
}
namespace I18NMessage
{
	/// <summary>
	/// This is a 40-byte native layout whose copy and destroy operations are routed to NativeModule
	/// functions rather than done memberwise.
	/// </summary>
	[NativeCppClass]
	[UnsafeValueType]
	[StructLayout(LayoutKind.Sequential, Size = 40)]
	internal struct MessageTime
	{
		[SpecialName]
		public static unsafe void MarshalCopy(MessageTime* destination, MessageTime* source)
		{
			NativeModule.CopyMessageTime(destination, source);
		}

		[SpecialName]
		public static unsafe void MarshalDestroy(MessageTime* target)
		{
			NativeModule.DestroyMessageTime(target);
		}
	}
}
namespace ModuleSupport
{
	/// <summary>
	/// Stack of shutdown handlers reached through one static instance; because a Stack enumerates
	/// newest first, handlers added later run before earlier ones.
	/// </summary>
	internal class ModuleUninitializer: Stack
	{
		[SecuritySafeCritical]
		internal void AddHandler(EventHandler handler)
		{
			bool lockTaken = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				RuntimeHelpers.PrepareConstrainedRegions();
				// Entering the lock with ref lockTaken inside the try lets the finally block
				// release it only if it was actually acquired.
				Monitor.Enter(ModuleUninitializer.@lock, ref lockTaken);
				// Preparing the delegate when it is added means invoking it during shutdown does
				// not have to prepare it then.
				RuntimeHelpers.PrepareDelegate(handler);
				this.Push(handler);
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(ModuleUninitializer.@lock);
				}
			}
		}

		[SecurityCritical]
		static ModuleUninitializer()
		{
			// The lock is created before the instance, so it already exists once the instance can
			// receive handlers.
			ModuleUninitializer.@lock = new object();
			ModuleUninitializer._ModuleUninitializer = new ModuleUninitializer();
		}

		[SecuritySafeCritical]
		private ModuleUninitializer()
		{
			EventHandler _eventHandler = new EventHandler(this.SingletonDomainUnload);
			AppDomain.CurrentDomain.DomainUnload += _eventHandler;
			// The same handler is attached to both events, so the stored handlers run on either
			// one.
			AppDomain.CurrentDomain.ProcessExit += _eventHandler;
		}

		[SecurityCritical]
		[PrePrepareMethod]
		private void SingletonDomainUnload(object source, EventArgs arguments)
		{
			bool lockTaken = false;
			RuntimeHelpers.PrepareConstrainedRegions();
			try
			{
				RuntimeHelpers.PrepareConstrainedRegions();
				Monitor.Enter(ModuleUninitializer.@lock, ref lockTaken);
				IEnumerator enumerator = this.GetEnumerator();
				try
				{
					// All handlers run while the lock is held, so a concurrent AddHandler waits
					// until the whole list has been invoked.
					while (enumerator.MoveNext())
					{
						((EventHandler)enumerator.Current).Invoke(source, arguments);
					}
				}
				finally
				{
					IDisposable disposable = enumerator as IDisposable;
					if (disposable != null)
					{
						disposable.Dispose();
					}
				}
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(ModuleUninitializer.@lock);
				}
			}
		}

		private static object @lock;

		internal static ModuleUninitializer _ModuleUninitializer;
	}
}

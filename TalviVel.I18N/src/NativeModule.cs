using System;
using System.Runtime.InteropServices;

/// <summary>
/// The native half of the assembly: allocation and construction of the native message types.
/// Memory comes from the unmanaged heap, as C++ operator new would give it.
/// </summary>
internal static unsafe class NativeModule
{
	/// <summary>
	/// operator new: raw, uninitialised memory of the given size.
	/// </summary>
	public static void* @new(uint size)
	{
		return (void*)Marshal.AllocHGlobal((IntPtr)size);
	}

	/// <summary>
	/// Sized operator delete: frees memory taken by @new.
	/// </summary>
	public static void delete(void* memory, uint size)
	{
		Marshal.FreeHGlobal((IntPtr)memory);
	}

	/// <summary>
	/// Default constructor: id 0, severity I and no parameters.
	/// </summary>
	public static I18NMessage.Message* ConstructMessage(I18NMessage.Message* memory)
	{
		return NativeModule.ConstructMessage(memory, 0, I18NMessage.MessageSeverity.I);
	}

	public static I18NMessage.Message* ConstructMessage(I18NMessage.Message* memory, int id)
	{
		return NativeModule.ConstructMessage(memory, id, I18NMessage.MessageSeverity.I);
	}

	public static I18NMessage.Message* ConstructMessage(I18NMessage.Message* memory, int id, I18NMessage.MessageSeverity severity)
	{
		*memory = default(I18NMessage.Message);
		memory->id_ = id;
		memory->severity_ = (int)severity;
		return memory;
	}

	/// <summary>
	/// Destructor of the native Message: frees each parameter string and the parameter list.
	/// </summary>
	public static void DestroyMessage(I18NMessage.Message* target)
	{
		for (int i = 0; i < target->parameterCount_; i++)
		{
			Marshal.FreeHGlobal(target->parameters_[i]);
		}
		Marshal.FreeHGlobal((IntPtr)target->parameters_);
		*target = default(I18NMessage.Message);
	}

	/// <summary>
	/// Copy constructor of the 40-byte native MessageTime.
	/// </summary>
	public static void CopyMessageTime(I18NMessage.MessageTime* destination, I18NMessage.MessageTime* source)
	{
		Buffer.MemoryCopy(source, destination, sizeof(I18NMessage.MessageTime), sizeof(I18NMessage.MessageTime));
	}

	/// <summary>
	/// Destructor of the native MessageTime: it owns no memory, so its bytes are cleared.
	/// </summary>
	public static void DestroyMessageTime(I18NMessage.MessageTime* target)
	{
		*target = default(I18NMessage.MessageTime);
	}
}

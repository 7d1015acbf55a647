// Stand-in for Unity (UnityEngine): AndroidJNI and jvalue; no Java VM here, so nothing is found and calls do nothing.
using System;

namespace UnityEngine
{
	public struct jvalue
	{
		public bool z;
		public byte b;
		public char c;
		public short s;
		public int i;
		public long j;
		public float f;
		public double d;
		public IntPtr l;
	}

	public static class AndroidJNI
	{
		public static IntPtr FindClass(string name) { return IntPtr.Zero; }
		public static void ExceptionClear() { }
		public static IntPtr GetStaticFieldID(IntPtr clazz, string name, string sig) { return IntPtr.Zero; }
		public static IntPtr GetStaticObjectField(IntPtr clazz, IntPtr fieldID) { return IntPtr.Zero; }
		public static IntPtr NewGlobalRef(IntPtr obj) { return IntPtr.Zero; }
		public static IntPtr GetMethodID(IntPtr clazz, string name, string sig) { return IntPtr.Zero; }
		/// <summary>
		/// Gives IntPtr.Zero here; Unity creates a Java string from the text and returns its
		/// reference.
		/// </summary>
		public static IntPtr NewStringUTF(string bytes) { return IntPtr.Zero; }
		public static string CallStringMethod(IntPtr obj, IntPtr methodID, jvalue[] args) { return null; }
		public static void CallVoidMethod(IntPtr obj, IntPtr methodID, jvalue[] args) { }
	}
}

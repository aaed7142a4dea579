// Stand-in for Unity's Java bridge (the Unity engine is not rebuilt): there is no Java VM here, so every call
// fails as it does off Android, with an AndroidJavaException.
using System;

namespace UnityEngine
{
    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    public class AndroidJavaObject : IDisposable
    {
        protected readonly string className;

        public AndroidJavaObject(string className, params object[] args) { this.className = className; }

        public T Call<T>(string methodName, params object[] args) { throw NoVm(methodName); }

        public T GetStatic<T>(string fieldName) { throw NoVm(fieldName); }

        protected Exception NoVm(string member) { return new AndroidJavaException("No Java VM: " + className + "." + member); }

        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

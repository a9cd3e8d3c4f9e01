// Stand-in for the game engine's Android bridge (AndroidJavaClass, AndroidJavaObject): there is no
// Android device here, so every call prints what was asked and answers the default value, or a new
// stand-in object named after what was asked where an object is asked for.
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string className;

        public AndroidJavaObject(string className, params object[] args) : this(className, true) => Ask<object>("new", args);

        protected AndroidJavaObject(string className, bool quiet) { this.className = className; }

        public void Call(string methodName, params object[] args) => Ask<object>(methodName, args);
        public T Call<T>(string methodName, params object[] args) => Ask<T>(methodName, args);
        public T CallStatic<T>(string methodName, params object[] args) => Ask<T>(methodName, args);
        public T GetStatic<T>(string fieldName) => Ask<T>(fieldName, new object[0]);
        public override string ToString() => className;

        T Ask<T>(string member, object[] args)
        {
            Console.WriteLine("android: " + className + "." + member + "(" + string.Join(", ", args.Select(a => a ?? "null")) + ")");
            return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(member, true) : default;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true) { }
    }
}

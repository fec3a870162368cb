// Stand-in for the Unity engine's Android bridge, behind which lies the ad SDK: each call prints
// one line with the class, method and arguments. The game calls it only on Android.
namespace UnityEngine
{
    public class AndroidJavaObject
    {
        private string m_ClassName;

        public AndroidJavaObject(string className, params object[] args) { m_ClassName = className; }

        public void Call(string methodName, params object[] args) { Print(methodName, args); }

        public void CallStatic(string methodName, params object[] args) { Print(methodName, args); }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
        {
            return (T)new AndroidJavaObject(fieldName);
        }

        public override string ToString() { return m_ClassName; }

        private void Print(string methodName, object[] args)
        {
            Debug.Log("Android " + m_ClassName + "." + methodName + "(" + string.Join(", ", args) + ")");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}

// Stand-in for Unity's Android Java bridge (AndroidJavaObject, AndroidJavaClass).
// The stand-in device answers the display-metrics chain for real (UnityPlayer.currentActivity
// -> getWindowManager -> getDefaultDisplay -> getMetrics fills an android.util.DisplayMetrics
// from Screen.width/height at 320 dpi); every other call prints one line and returns the default.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        const int DensityDpi = 320;

        readonly string className;
        readonly Dictionary<string, object> fields = new Dictionary<string, object>();

        /// <summary>
        /// The constructor arguments are ignored here, whereas Unity passes them to the Java
        /// constructor.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            if (className == "android.view.Display" && methodName == "getMetrics"
                && args.Length == 1 && args[0] is AndroidJavaObject)
            {
                ((AndroidJavaObject)args[0]).FillDisplayMetrics();
                return;
            }
            Say(methodName);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                if (className == "android.app.Activity" && methodName == "getWindowManager")
                {
                    return (T)(object)new AndroidJavaObject("android.view.WindowManager");
                }
                if (className == "android.view.WindowManager" && methodName == "getDefaultDisplay")
                {
                    return (T)(object)new AndroidJavaObject("android.view.Display");
                }
            }
            // Any method or field outside the display-metrics chain prints one line and gives the
            // default value, whereas Unity calls through to Java and throws AndroidJavaException
            // when no such member exists.
            Say(methodName);
            return default(T);
        }

        public T Get<T>(string fieldName)
        {
            object value;
            if (fields.TryGetValue(fieldName, out value))
            {
                return (T)System.Convert.ChangeType(value, typeof(T));
            }
            Say(fieldName);
            return default(T);
        }

        public T GetStatic<T>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity"
                && typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)new AndroidJavaObject("android.app.Activity");
            }
            Say(fieldName);
            return default(T);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Say(methodName);
        }

        void FillDisplayMetrics()
        {
            if (className != "android.util.DisplayMetrics")
            {
                return;
            }
            fields["widthPixels"] = Screen.width;
            fields["heightPixels"] = Screen.height;
            fields["densityDpi"] = DensityDpi;
            fields["xdpi"] = (float)DensityDpi;
            fields["ydpi"] = (float)DensityDpi;
        }

        void Say(string member)
        {
            Engine.Print("[android] " + className + " " + member);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
            : base(className)
        {
        }
    }
}

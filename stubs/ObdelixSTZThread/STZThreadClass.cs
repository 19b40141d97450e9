// Stand-in for the licence protection object. It ALWAYS REFUSES (not registered, not activated, not working, 0 trial days); no key, setting, date or hook makes it accept.
namespace ObdelixSTZThread
{
    public class STZThreadClass
    {
        // Takes the protection key and key prefix; they change nothing.
        public void Method1(string protKey, string prefix) { }

        // Activation request: always refused.
        public bool Method2(string productName, string helpFileName, string hostName) { return false; }

        public void Method3() { }

        public bool Method5(string addr) { return false; }

        // Registered.
        public bool Property3 { get { return false; } }

        // Activated.
        public bool Property4 { get { return false; } }

        public string Property5 { get { return string.Empty; } }

        public string Property6 { get { return string.Empty; } }

        // Trial days left.
        public int Property7 { get { return 0; } }
    }
}

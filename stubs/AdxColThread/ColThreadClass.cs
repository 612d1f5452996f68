// Stands in for the licence helper (AdxColThread.ColThreadClass); it always refuses: nothing registered, activated or granted.
namespace AdxColThread
{
    public class ColThreadClass
    {
        /// <summary>Registered: never.</summary>
        public bool Property3 => false;

        /// <summary>Activated: never.</summary>
        public bool Property4 => false;

        /// <summary>Trial days left: none.</summary>
        public int Property7 => 0;

        /// <summary>Opens the licence store under a key and product-key prefix; nothing is read from it.</summary>
        public void Method1(string key, string productKeyPrefix) { }

        /// <summary>Activation (product name, help file, host): declined.</summary>
        public bool Method2(string productName, string helpFile, string host) => false;

        /// <summary>Closes the licence store.</summary>
        public void Method3() { }

        /// <summary>The part of a requested R1C1 range the licence grants: none, an empty address.</summary>
        public object Method5(string address) => "";
    }
}

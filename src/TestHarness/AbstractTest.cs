/*
 * Base ITest whose virtual test() returns true unless a subclass overrides it.
 */
namespace TestHarness
{
    public class AbstractTest : ITest
    {
        public virtual bool test()
        {
            return true;
        }

        // Common utility members
        protected Logger logger = new Logger();
        /// <summary>
        /// Each instance gets its own Logger and TestVectorGenerator, created when the object is
        /// constructed.
        /// </summary>
        protected TestVectorGenerator tvg = new TestVectorGenerator();
    }
}

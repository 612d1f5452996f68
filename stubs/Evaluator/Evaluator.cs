// Stands in for the expression evaluator the units converter creates (new Evaluator() in its namespace); hands on to DynamicExpresso.
using DynamicExpresso;

namespace AddinExpress.AddIns.ValuesConverter
{
    /// <summary>
    /// Evaluates an arithmetic expression such as "12.5*0.3048" or "(212-32)/9*5"; numbers are read with the
    /// invariant culture and all as doubles, so "1/4" is 0.25. A malformed expression throws.
    /// </summary>
    public class Evaluator
    {
        readonly Interpreter interpreter = new Interpreter().SetDefaultNumberType(DefaultNumberType.Double);

        public object Evaluate(string expression)
        {
            return interpreter.Eval(expression);
        }
    }
}

// Namespaces the add-ins import and use nothing from.
namespace Evaluator { internal static class Imported { } }
namespace Ink_Gravity.Evaluator { internal static class Imported { } }

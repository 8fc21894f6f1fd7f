/*
 * Holds small extension helpers: string formatting and resource lookup, a WCF channel whose
 * factory is aborted when the channel closes or faults, null-tolerant delegate invocation, an
 * eager ForEach, and conversion of a property lambda into its name or dotted member path. Prop
 * passes its lambda to ExtractPropertyName, which walks the expression tree through
 * PrependPropertyName.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.ServiceModel;
using System.Text;
namespace CYTENIA.Advance.TDP.DT.Utils
{
    public static class Extension
    {
        /// <summary>
        /// Retorna un string formateado
        /// </summary>
        /// <param name="format">Formato</param>
        /// <param name="args">Argumentos</param>
        /// <returns></returns>
        public static string F(this string format, params object[] args)
        {
            // Passes the values straight to string.Format, so a placeholder without a matching
            // value raises a FormatException.
            return string.Format(format, args);
        }

        /// <summary>
        /// Looks the string up as a resource key, as LocExtension.GetResourceByKey does.
        /// </summary>
        public static string GetResourceByKey(this string resourceKey)
        {
            return LocExtension.GetResourceByKey(resourceKey);
        }

        /// <summary>
        /// Creates the one channel that the factory serves; the factory is released when that
        /// channel closes or faults.
        /// </summary>
        public static T CreateSingleChannel<T>(this ChannelFactory<T> factory)
        {
            // Both handlers call Abort on the factory, which releases it without waiting for a
            // graceful close.
            var channel = factory.CreateChannel();
            ((ICommunicationObject)channel).Closed += (sender, args) => factory.Abort();
            ((ICommunicationObject)channel).Faulted += (sender, args) => factory.Abort();
            return channel;
        }

        /// <summary>
        /// Raise an EventHandler event
        /// </summary>
        /// <param name="handler">EventHandler instance</param>
        /// <param name="source">Sender objec</param>
        public static void Raise(this EventHandler handler, object source)
        {
            // The handler is a parameter, so the delegate tested for null is the same one that
            // gets invoked, even if the event field changes in the meantime.
            if (handler != null)
            {
                handler(source, EventArgs.Empty);
            }
        }

        public static void Raise<T>(this Action<T> handler, T source)
        {
            if (handler != null)
            {
                handler(source);
            }
        }

        /// <summary>
        /// Runs right away, not lazily, and goes through the sequence once; TdpConfigTesting.Start
        /// uses it to run its checks in order.
        /// </summary>
        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            foreach (var item in items)
            {
                action(item);
            }
        }


        /// <summary>
        /// Turns a lambda into a member name or path: "() =&gt; this.Name" gives "Name", and "()
        /// =&gt; vm.Name" with a captured local vm gives "vm.Name".
        /// </summary>
        public static string Prop<T>(this Expression<Func<T>> expr)
        {
            return ExtractPropertyName(expr);
        }

        private static string ExtractPropertyName(LambdaExpression expression)
        {
            // If the body is not a plain member access, a unary node wrapping one is accepted,
            // such as the Convert node that boxing a value-type property adds.
            var memberExpression = expression.Body as MemberExpression;

            if (memberExpression == null)
            {
                var unaryExpression = expression.Body as UnaryExpression;
                if (unaryExpression == null)
                {
                    throw new ArgumentException(String.Format("{0} is not a property function", expression));
                }

                memberExpression = unaryExpression.Operand as MemberExpression;
                if (memberExpression == null)
                {
                    throw new ArgumentException(String.Format("{0} is not a property function", expression));
                }
            }

            // It means we are not looking in the view model.
            if (memberExpression.Expression is ParameterExpression)
            {
                return memberExpression.Member.Name;
            }

            // Builds the path from the root outward, so outer members are appended after the ones
            // they are reached through.
            var sb = new StringBuilder();
            PrependPropertyName(memberExpression, sb);
            return sb.ToString();
        }

        private static void PrependPropertyName(Expression ex, StringBuilder sb)
        {
            // Stops at the root of the chain; the captured closure object or a lambda parameter
            // adds no name to the path.
            if (ex is ConstantExpression || ex is ParameterExpression)
            {
                return;
            }

            var memberExpression = ex as MemberExpression;

            if (memberExpression != null)
            {
                var propertyName = memberExpression.Member.Name;

                // Recurses first so the parent's name is already in the builder; the dot goes in
                // only when something comes before this name.
                if (memberExpression.Expression != null &&
                    !(memberExpression.Expression is ParameterExpression))
                {
                    PrependPropertyName(memberExpression.Expression, sb);
                }

                if (sb.Length > 0)
                    sb.Append('.');

                sb.Append(propertyName);
                return;
            }

            var unaryExpression = ex as UnaryExpression;
            // Convert nodes are skipped over; any other node, such as a method call or an indexer,
            // ends with the ArgumentException below.
            if (unaryExpression != null && unaryExpression.NodeType == ExpressionType.Convert)
            {
                PrependPropertyName(unaryExpression.Operand, sb);
                return;
            }

            throw new ArgumentException(String.Format("{0} is not a property function", ex));
        }
    }
}

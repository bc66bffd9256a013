using System;
using System.Collections.Generic;
using System.Linq;
using Belrador.MVVM.Utils.Reflection;
using Belrador.Logging;
using Belrador.MVVM.Interfaces;

namespace Belrador.Common.Utils
{
    /// <summary>
    /// Utility class that can be used to help copy the values of the public properties from one object to another public object that shares
    /// properties with the same names. The properties must match in name only. The types don't have to be the same. An attempt will be made to 
    /// convert the value to the target property type if the types are different.
    /// </summary>
    /// <seealso cref="System.Object" />
    public static class ClassCopyUtil
    {
        /// <summary>
        /// Copies from an object of one type to an object of another type. Both classes must share properties that have the same names. The properties must match in name only.
        /// The types don't have to be the same. An attempt will be made to convert the value to the target property type if the types are different.
        /// </summary>
        /// <typeparam name="TSource">The type of the source object.</typeparam>
        /// <typeparam name="TTarget">The type of the target object.</typeparam>
        /// <param name="source">The Source Object. This object should not be null.</param>
        /// <param name="target">The Target Object. This object should not be null.</param>
        public static void CopyFromOther<TSource, TTarget>(TSource source, TTarget target)
            where TSource: class
            where TTarget: class
        {
            //Sanity check the source class
            if (source == null)
            {
                // A null source is ignored without logging, so the target keeps every value it had
                // before the call.
                return;
            }
            //Sanity check the target class
            if (target == null)
            {
                // A null target is likewise ignored without logging; the caller gets no signal
                // that nothing was copied.
                return;
            }
            // Any exception from a single property ends the whole copy and reaches the caller;
            // properties later in the list stay unchanged while earlier ones are already written.
            try
            {
                //Get all of the public properties for both classes
                var targProps = typeof(TTarget).GetPublicProperties();
                // Properties are looked up on the generic type arguments, not on the runtime
                // types, so members that only exist on a derived instance are never copied.
                var sourceProps = typeof(TSource).GetPublicProperties();
                //Go through each target property and copy the value from the source. If the property types are different,
                //a conversion will be attempted.
                foreach (var targetProp in targProps)
                {
                    // Read-only target properties are skipped; matching is by name only, and the
                    // first source property with that name wins.
                    if (targetProp.CanWrite)
                    {
                        //Attempt to get the property that matches the target property name from the source
                        var sourceProp = sourceProps.FirstOrDefault(q => { return q.Name == targetProp.Name; });
                        // A target property with no readable source property of the same name
                        // keeps its current value.
                        if (sourceProp != null && sourceProp.CanRead)
                        {
                            //Try to cast the value to an IDeepCloneable interface and if the underlying type does implement the interface, it will clone
                            //the value.
                            object propVal = null;
                            // The source value is read once here for the clone check; when it is
                            // not cloneable, TryChangeType reads it again from the source.
                            IDeepCloneable cast = source.GetPropertyValue(sourceProp) as IDeepCloneable;
                            if (cast != null)
                            {
                                // Cloneable values are assigned without a type conversion, so the
                                // clone must already fit the target property type or SetValue
                                // throws.
                                propVal = cast.DeepClone();
                            }
                            else
                            {
                                //Attempt a conversion to the target type from the source object and the source property.
                                propVal = sourceProp.TryChangeType(source, targetProp.PropertyType);
                            }
                            //Set the target property with the clone or value.
                            targetProp.SetValue(target, propVal);
                        }
                    }
                }

            }
            catch (Exception exc)
            {
                // Failures are written to a fixed file path and passed on to the caller.
                DebugLog.WriteToLog("C:\\SmartLabs\\Data\\ErrorLogs\\ClassCopyDebugLog.txt", exc, "");
                throw;
            }

        }


        /// <summary>
        /// Copies from instance to the other instance of the same type. Both classes must share properties that have the same names. 
        /// </summary>
        /// <typeparam name="TClass">The type of the class.</typeparam>
        /// <param name="source">The source instance to copy in from.</param>
        /// <param name="target">The target instance to copy to.</param>
        public static void CopyFromSame<TClass>(TClass source, TClass target)
            where TClass: class
        {
            // Same-type copies go through the name-matching path too, so cloneable values are deep
            // cloned here as well.
            CopyFromOther(source, target);
        }


        /// <summary>
        /// Copies from parameters dictionary to the public properties on the target class. 
        /// If the parameters name matches the property name, an attempt will be made to set the property with the parameters value.
        /// </summary>
        /// <typeparam name="TClass">The type of the target class to copy to.</typeparam>
        /// <param name="parametersDictionary">The parameters dictionary which hold the value(s) to set on the target properties.</param>
        /// <param name="target">The target to copy the parameters too.</param>
        public static void CopyFromParametersDictionary<TClass>(IReadOnlyDictionary<string, string> parametersDictionary, TClass target)
            where TClass: class, new()
        {
            // A bad enum text or a failed set throws inside this block; it is logged and passed on
            // to the caller, and the remaining properties are not set.
            try
            {
                // The runtime type of the target is used here, unlike CopyFromOther, which uses
                // the generic type.
                foreach (var prop in target.GetType().GetPublicProperties())
                {
                    //parameters that match the property name will be copied to target
                    if (parametersDictionary.ContainsKey(prop.Name))
                    {
                        // IsEnum also answers for a property type with no base type, such as an
                        // interface or object, which then goes to the string set below.
                        if (prop.PropertyType.IsEnum)
                        {
                            // Enum.Parse is case-sensitive and also accepts numeric text, for
                            // example "2" for the enum member whose value is 2.
                            prop.SetValue<object>(target, Enum.Parse(prop.PropertyType, parametersDictionary[prop.Name]));
                        }
                        //Attempt to Set the property value.
                        else
                        {
                            // Every non-enum property receives the raw string; any conversion to
                            // the property type depends on this SetValue overload.
                            prop.SetValue<string>(target, parametersDictionary[prop.Name]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                DebugLog.WriteToLog("C:\\SmartLabs\\Data\\ErrorLogs\\ClassCopyDebugLog.txt", ex, "");
                throw;
            }
        }
    }

}

/*
 * On Awake, uses reflection to find this type's instance methods marked with FactorySetter and
 * calls each one, which installs the Vuforia behaviour component factory. Non-public methods are
 * collected before public ones, so setters run in that order. Adding a setter only needs a
 * parameterless void method carrying the attribute.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;


namespace Vuforia
{
    /// <summary>
    /// Initializes the factories for all the behaviours in this platform.
    /// </summary>
    public class ComponentFactoryStarterBehaviour : MonoBehaviour
    {
        #region UNITY_MONOBEHAVIOUR_METHODS
        void Awake()
        {
            // DeclaredOnly limits the scan to methods declared on the runtime type itself, so
            // inherited setters are not found.
            MethodInfo[] methods = GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
            List<MethodInfo> list = methods.ToList<MethodInfo>();
            list.AddRange(GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly));
            foreach (MethodInfo info in list)
            {
                object[] customAttributes = info.GetCustomAttributes(true);
                for (int j = 0; j < customAttributes.Length; j++)
                {
                    if (customAttributes[j] is FactorySetter)
                    {
                        // Binds the method to this instance as an Action, so a setter must be a
                        // parameterless instance method returning void.
                        Action action = Delegate.CreateDelegate(typeof(Action), this, info) as Action;
                        if (action != null)
                        {
                            action();
                        }
                    }
                }
            }
        }
        #endregion // UNITY_MONOBEHAVIOUR_METHODS
        #region PRIVATE_METHODS
        /// <summary>
        /// Assigns a new VuforiaBehaviourComponentFactory to BehaviourComponentFactory.Instance. It
        /// is run by the attribute scan in Awake rather than called directly.
        /// </summary>
        [FactorySetter]
        private void SetBehaviourComponentFactory()
        {
			Debug.Log ("Setting BehaviourComponentFactory");
            BehaviourComponentFactory.Instance = new VuforiaBehaviourComponentFactory();
        }
        #endregion // PRIVATE_METHODS
    }
}

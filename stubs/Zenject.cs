// Stand-in for Zenject (dependency injection; not served by the registry): [Inject] methods are
// called with the bound services, each bound type made once for AsSingle.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Zenject
{
	/// <summary>
	/// Only methods can carry this attribute here, while Zenject's [Inject] can also mark fields,
	/// properties and constructors.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method)]
	public class InjectAttribute : Attribute
	{
	}

	public class DiContainer
	{
		readonly Dictionary<Type, Func<object>> bindings = new Dictionary<Type, Func<object>>();

		public Binding Bind<T>() { return new Binding(this, typeof(T)); }

		public void Inject(object target)
		{
			foreach (var m in target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.Where(m => m.IsDefined(typeof(InjectAttribute), true)))
			{
				m.Invoke(target, m.GetParameters().Select(p => bindings[p.ParameterType]()).ToArray());
			}
		}

		public class Binding
		{
			readonly DiContainer container;
			readonly Type contract;
			Type concrete;

			internal Binding(DiContainer container, Type contract)
			{
				this.container = container;
				this.contract = contract;
			}

			public Binding To<T>()
			{
				concrete = typeof(T);
				return this;
			}

			public void AsSingle()
			{
				object single = null;
				container.bindings[contract] = () => single ?? (single = Activator.CreateInstance(concrete));
			}
		}
	}

	public abstract class MonoInstaller : MonoBehaviour
	{
		public DiContainer Container;

		public abstract void InstallBindings();
	}
}

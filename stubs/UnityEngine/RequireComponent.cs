// Stand-in for UnityEngine.RequireComponent: AddComponent first adds the components a type requires (the UI
// stand-ins require a RectTransform, which takes the place of the object's Transform, as in Unity).
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type requiredComponent)
		{
			m_Type0 = requiredComponent;
		}
	}
}

using System;
using System.Collections.Generic;
using System.Reflection;
using Svelto.DataStructures;

namespace Svelto.ECS
{
	public class EntityDescriptor
	{
		protected EntityDescriptor(INodeBuilder[] nodesToBuild, params object[] componentsImplementor)
		{
			_nodesToBuild = nodesToBuild;
			_implementors = componentsImplementor;
		}

		internal object[] implementors
		{
			get { return _implementors; }
		}

		internal FasterList<INode> BuildNodes(int ID)
		{
			FasterList<INode> nodes = new FasterList<INode>();

			for (int i = 0; i < _nodesToBuild.Length; i++)
			{
				INode node = _nodesToBuild[i].Build(ID);
				FillNode(node);
				nodes.Add(node);
			}

			return nodes;
		}

		void FillNode(INode node)
		{
			foreach (FieldInfo field in GetNodeFields(node.GetType()))
			{
				object component = FindImplementor(field.FieldType);
				if (component != null)
					field.SetValue(node, component);
			}
		}

		object FindImplementor(Type componentType)
		{
			if (_implementors == null)
				return null;

			for (int i = 0; i < _implementors.Length; i++)
			{
				object implementor = _implementors[i];
				if (implementor != null && componentType.IsInstanceOfType(implementor))
					return implementor;
			}

			return null;
		}

		static FieldInfo[] GetNodeFields(Type nodeType)
		{
			FieldInfo[] fields;
			if (_cachedFields.TryGetValue(nodeType, out fields) == false)
			{
				List<FieldInfo> found = new List<FieldInfo>();
				for (Type type = nodeType; type != null && type != typeof(NodeWithID) && type != typeof(object); type = type.BaseType)
				{
					foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (field.IsInitOnly == false && field.FieldType.IsValueType == false)
							found.Add(field);
					}
				}

				fields = found.ToArray();
				_cachedFields[nodeType] = fields;
			}

			return fields;
		}

		static readonly Dictionary<Type, FieldInfo[]> _cachedFields = new Dictionary<Type, FieldInfo[]>();

		readonly INodeBuilder[] _nodesToBuild;
		readonly object[] _implementors;
	}
}

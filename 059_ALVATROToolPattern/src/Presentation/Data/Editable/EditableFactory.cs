/*
 * Builds editable adapters by reflection, closing EditableAdapter<> or
 * CollectionEditableAdapter<,> over types known only at run time and creating them through
 * Activator. Callers either pass a Property, whose flags choose between a single-value and a
 * collection adapter, or pass a bare value, whose runtime type alone decides the closed type. An
 * optional object context is forwarded as the first constructor argument when it is present.
 */
using System;

namespace ALVATRO.ToolPattern.Presentation.Data.Editable
{
    static class EditableFactory
    {
        /// <summary>
        /// Builds an adapter for the property and its value and returns it.
        /// </summary>
        internal static IEditable Create(Property property, object data)
        {
            // This overload chooses by IsComplex and passes no context, while the three-argument
            // Create chooses by IsCollection.
            if (!property.IsComplex)
            {
                return CreateEditableAdapter(property, data, null);
            }
            else
            {
                return CreateCollectionAdapter(property, data, null);
            }
        }

        static IEditable CreateEditableAdapter(Property property, object data, IEditableObjectContext objectContext)
        {
            Type genericEditableAdapter = typeof(EditableAdapter<>);
            Type dataType = null;
            IEditable editableAdapter = null;

            // The property's declared type takes precedence, and only without a property does the
            // value's runtime type decide. So for an Order property the result is
            // EditableAdapter<Order>, even when data holds a subclass.
            if (property != null)
            {
                dataType = property.PropertyType;
            }
            else
            {
                dataType = data.GetType();
            }

            if (dataType != null)
            {
                // A context, when given, selects the two-argument (context, data) constructor;
                // otherwise the one-argument (data) constructor is used.
                if (objectContext != null)
                {
                    editableAdapter = (IEditable)Activator.CreateInstance(genericEditableAdapter.MakeGenericType(dataType), objectContext, data);
                }
                else
                {
                    editableAdapter = (IEditable)Activator.CreateInstance(genericEditableAdapter.MakeGenericType(dataType), data);
                }
            }

            return editableAdapter;
        }

        static IEditable CreateCollectionAdapter(Property property, object data, IEditableObjectContext objectContext)
        {
            IEditable editableAdapter;

            // Here the order is reversed: the value's runtime type wins, and the property type is
            // used only when data is null.
            var collectionType = data != null ? data.GetType() : property.PropertyType;

            // Only generic types qualify, so an array such as Order[] or a non-generic list gets
            // no adapter and the method returns null.
            if (collectionType.IsGenericType && collectionType.GetInterface("ICollection`1") != null)
            {
                // The element type is taken from the ICollection<> interface that the collection
                // type implements. For example, List<Order> gives Order.
                Type innterType = collectionType.GetInterface("ICollection`1").GetGenericArguments()[0];

                // create object by passing the mention type details
                Type genericCollectionAdapter = typeof(CollectionEditableAdapter<,>);
                if (objectContext != null)
                {
                    editableAdapter = Activator.CreateInstance(genericCollectionAdapter.MakeGenericType(collectionType, innterType), objectContext, data) as IEditable;
                }
                else
                {
                    editableAdapter = Activator.CreateInstance(genericCollectionAdapter.MakeGenericType(collectionType, innterType), data) as IEditable;
                }

                return editableAdapter;
            }

            return null;
        }


        internal static IEditable Create(Property property, object data, IEditableObjectContext objectContext)
        {
            IEditable editableAdapter = null;
            if (!property.IsCollection)
            {
                editableAdapter = CreateEditableAdapter(property, data, objectContext);
            }
            else
            {
                editableAdapter = CreateCollectionAdapter(property, data, objectContext); 
            }

            return editableAdapter;
        }

        /// <summary>
        /// Used for each item of a collection adapter: with no property, the item's runtime type
        /// decides the closed type.
        /// </summary>
        internal static IEditable CreateEditableAdapter(object data, IEditableObjectContext objectContext)
        {
            return CreateEditableAdapter(null, data, objectContext);
        }
    }
}

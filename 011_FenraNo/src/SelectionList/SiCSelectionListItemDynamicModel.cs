/*
 * Selection list item model whose data lives in a dynamic object that is read as a
 * string-to-object dictionary. Initialize shapes the model once for a data type. Update then fills
 * it by merging new information into the dynamic object and copying the selected flag out of it.
 * GetProperty and SetProperty read and write single entries of the same dictionary.
 */
namespace FenraNo.SelectionList
{
    using System;
    using System.Collections.Generic;
    using FenraNo.Base;
    using FenraNo.Diagnostics;

    /// <summary>
    /// Represents a dynamic model for selection list items.
    /// </summary>
    /// <remarks>
    /// The dynamic member access and the creation of members are provided by <see cref="SiCDynamicObject"/>.
    /// </remarks>
    public class SiCSelectionListItemDynamicModel : SiCSelectionListItemModel
    {
        /// <summary>
        /// Created lazily as SiCDynamicObject on first access of DynamicObject unless supplied to
        /// the constructor; passing null to the constructor also leads to lazy creation.
        /// </summary>
        private SiIDataMerger _dynamicObject;
        /// <summary>
        /// Null until Initialize succeeds; after that only the same type may be passed again.
        /// </summary>
        private Type _initType;

        /// <summary>
        /// Gets the type of the information used to initialize this models shape.
        /// </summary>
        /// <value>The type of the information used to initialize this model.</value>
        public Type InitType
        {
            get { return this._initType; }
        }

        /// <summary>
        /// Gets an <see cref="SiCDynamicObject"/> object associated with this model.
        /// </summary>
        /// <value>The associated <see cref="SiCDynamicObject"/> object.</value>
        public SiIDataMerger DynamicObject
        {
            get
            {
                if (this._dynamicObject == null)
                {
                    this._dynamicObject = new SiCDynamicObject();
                }

                return this._dynamicObject;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SiCSelectionListItemDynamicModel"/> class.
        /// </summary>
        public SiCSelectionListItemDynamicModel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SiCSelectionListItemDynamicModel"/> class.
        /// </summary>
        /// <param name="dynamicObject">The dynamic object.</param>
        public SiCSelectionListItemDynamicModel(SiIDataMerger dynamicObject)
        {
            this._dynamicObject = dynamicObject;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SiCSelectionListItemDynamicModel"/> class.
        /// </summary>
        /// <param name="infoTypeForInit">the type of the information specific for <see cref="SiCSelectionListItemDynamicModel"/></param>
        /// <exception cref="ArgumentNullException">A null reference is not allowed</exception>
        public SiCSelectionListItemDynamicModel(Type infoTypeForInit)
        {
            this.Initialize(infoTypeForInit);
        }

        /// <summary>
        /// Initializes this instance for the specified information type.
        /// </summary>
        /// <param name="dataType">Type of the information.</param>
        /// <exception cref="ArgumentException">Already initialized.</exception>
        /// <exception cref="ArgumentNullException">dataType is null.</exception>
        public void Initialize(Type dataType)
        {
            if (dataType == null)
            {
                throw new ArgumentNullException("dataType");
            }

            // A repeated call with the same type does nothing apart from an optional development
            // warning.
            if (this._initType == dataType)
            {
                if (SiCLogger.IsDevelopmentLoggingEnabled)
                {
                    SiCDebugHelper.WarningWithSource(new SiCCallSiteInfo(), this, "Model is already initialized");
                }

                return;
            }

            // A different type after a successful initialization is rejected; for example,
            // Initialize(typeof(A)) followed by Initialize(typeof(B)) throws.
            if (this._initType != null)
            {
                throw new ArgumentException("dataType <> _initType");
            }

            // The type is recorded before InitializeOverride runs, so it stays recorded even if
            // the override throws.
            this._initType = dataType;
            this.InitializeOverride(dataType);
        }

        /// <summary>
        /// Derived classes must use this method to initialize additional Members.
        /// </summary>
        /// <param name="dataType">Type of the information.</param>
        protected virtual void InitializeOverride(Type dataType)
        {
            // Overrides that add members should call this base so the dynamic object is shaped for
            // the type.
            this.DynamicObject.Initialize(dataType);
        }

        /// <summary>
        /// Updates the data of the item model.
        /// </summary>
        /// <param name="info">The new data.</param>
        /// <seealso cref="SiCSelectionListItemModel.Update(object)"></seealso>
        protected internal override void Update(object info)
        {
            this.DynamicObject.Update(info);
            // Read after the merge, so the data must hold a bool under this name once Update has
            // run; a missing entry yields null, which cannot be unboxed to bool.
            this.IsSelected = this.GetProperty<bool>(IsSelectedPropertyName);
        }

        /// <summary>
        /// Gets the value of a property by its name.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>The value of the given property</returns>
        public object GetProperty(string propertyName)
        {
            // Data must implement IDictionary<string, object>, otherwise this cast throws; a
            // missing name returns null instead of throwing.
            if (((IDictionary<string, object>)this.Data).ContainsKey(propertyName))
            {
                IDictionary<string, object> data = this.GetDataAsDictionary();
                return data[propertyName];
            }

            return null;
        }

        public IDictionary<string, object> GetDataAsDictionary()
        {
            return (IDictionary<string, object>)this.Data;
        }

        /// <summary>
        /// Gets the value of a property by its name.
        /// </summary>
        /// <typeparam name="TProperty">The type of the property value</typeparam>
        /// <param name="propertyName">Name of the property.</param>
        /// <returns>The value of the given property</returns>
        public TProperty GetProperty<TProperty>(string propertyName)
        {
            Object value = this.GetProperty(propertyName);
            // For a value type, a missing entry fails on unboxing null, and a stored value of
            // another type throws InvalidCastException.
            return (TProperty)value;
        }

        /// <summary>
        /// Sets the value of a property by its name.
        /// </summary>
        /// <typeparam name="TProperty">The type of the property value</typeparam>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="newValue">The new value.</param>
        public void SetProperty<TProperty>(string propertyName, TProperty newValue)
        {
            IDictionary<string, object> data = this.GetDataAsDictionary();
            // The indexer adds a new entry or overwrites an existing one.
            data[propertyName] = newValue;
        }

        /// <summary>
        /// Gets the internal data object.
        /// </summary>
        /// <value>
        /// The internal data object.
        /// </value>
        public object Data
        {
            // Every read goes through DynamicObject, so reading Data also creates the dynamic
            // object when none exists yet.
            get { return this.DynamicObject.Data; }
        }
    }
}

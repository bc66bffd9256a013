using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Reflection;
using Prism.Mvvm;

namespace Belrador.MVVM.Models.Base
{
    /// <summary>
    /// A bindable object that checks its own properties against their DataAnnotations attributes
    /// (for example [Range]) and reports the failures through <see cref="INotifyDataErrorInfo"/>.
    /// A property is validated whenever its change is raised or on request. While invalid range
    /// values are prevented, a property that is out of its [Range] is set to the nearest bound
    /// instead of being reported. It names no WPF type, so file view models built on it run
    /// without a window.
    /// </summary>
    public abstract class ValidatableBindableBase : BindableBase, INotifyDataErrorInfo
    {
        #region Private Fields
        private readonly Dictionary<string, List<string>> _ErrorsByPropertyName = new Dictionary<string, List<string>>();
        private volatile bool _IsPreventingInvalidRangeValues;
        #endregion Private Fields

        #region Constructors
        protected ValidatableBindableBase()
        {
            IsDesignTime = LicenseManager.UsageMode == LicenseUsageMode.Designtime;
        }
        #endregion Constructors

        #region Events
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;
        #endregion Events

        #region Properties
        /// <summary>
        /// True when the object is created by a designer.
        /// </summary>
        public bool IsDesignTime { get; }

        public bool HasErrors
        {
            get
            {
                lock (_ErrorsByPropertyName)
                {
                    return _ErrorsByPropertyName.Count > 0;
                }
            }
        }
        #endregion Properties

        #region Public Methods
        /// <summary>
        /// Returns the error messages of the property, or of every property when the name is null
        /// or empty.
        /// </summary>
        public IEnumerable GetErrors(string propertyName)
        {
            lock (_ErrorsByPropertyName)
            {
                if (string.IsNullOrEmpty(propertyName))
                {
                    return _ErrorsByPropertyName.Values.SelectMany(errors => errors).ToList();
                }

                return _ErrorsByPropertyName.TryGetValue(propertyName, out var propertyErrors) ? propertyErrors.ToList() : new List<string>();
            }
        }
        #endregion Public Methods

        #region Protected Methods
        /// <summary>
        /// Validates each property whose change is raised, so the refresh of every property after
        /// a file load also validates (and, while prevented, coerces) the loaded values.
        /// </summary>
        protected override void OnPropertyChanged(PropertyChangedEventArgs args)
        {
            ValidateProperty(args.PropertyName);
            base.OnPropertyChanged(args);
        }

        /// <summary>
        /// From now on, a validated property that is out of its [Range] is set to the nearest
        /// bound. May be called from any thread.
        /// </summary>
        protected void PreventInvalidRangeValues()
        {
            _IsPreventingInvalidRangeValues = true;
        }

        /// <summary>
        /// From now on, out-of-range values are kept and reported as errors. May be called from
        /// any thread.
        /// </summary>
        protected void AllowInvalidRangeValues()
        {
            _IsPreventingInvalidRangeValues = false;
        }

        /// <summary>
        /// Validates every public property that carries a validation attribute.
        /// </summary>
        protected void ValidateProperties()
        {
            foreach (var property in GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                ValidateProperty(property);
            }
        }

        /// <summary>
        /// Validates this object's public property of that name. A name this object does not have
        /// (for example a model property with no counterpart here) is ignored.
        /// </summary>
        protected void ValidateProperty(string propertyName)
        {
            var property = GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .FirstOrDefault(p => p.Name == propertyName);
            if (property != null)
            {
                ValidateProperty(property);
            }
        }
        #endregion Protected Methods

        #region Private Methods
        private void ValidateProperty(PropertyInfo property)
        {
            var attributes = property.GetCustomAttributes<ValidationAttribute>(true).ToArray();
            if (attributes.Length == 0)
            {
                return;
            }

            var value = property.GetValue(this);
            if (_IsPreventingInvalidRangeValues && property.CanWrite && TryGetNearestRangeBound(attributes, value, property.PropertyType, out var bound))
            {
                // The setter raises the change again, which validates the coerced value.
                property.SetValue(this, bound);
                value = property.GetValue(this);
            }

            var results = new List<ValidationResult>();
            var context = new ValidationContext(this) { MemberName = property.Name };
            Validator.TryValidateValue(value, context, results, attributes);
            SetErrors(property.Name, results.Select(result => result.ErrorMessage).ToList());
        }

        /// <summary>
        /// Finds the bound of the first [Range] the value falls outside of. Every [Range] of the
        /// view models is numeric.
        /// </summary>
        private static bool TryGetNearestRangeBound(IEnumerable<ValidationAttribute> attributes, object value, Type propertyType, out object bound)
        {
            bound = null;
            foreach (var range in attributes.OfType<RangeAttribute>())
            {
                var number = Convert.ToDouble(value);
                var minimum = Convert.ToDouble(range.Minimum);
                var maximum = Convert.ToDouble(range.Maximum);
                if (number < minimum || number > maximum)
                {
                    bound = Convert.ChangeType(number < minimum ? range.Minimum : range.Maximum, propertyType);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Stores the property's errors and raises ErrorsChanged only when they differ from the
        /// stored ones.
        /// </summary>
        private void SetErrors(string propertyName, List<string> errors)
        {
            lock (_ErrorsByPropertyName)
            {
                _ErrorsByPropertyName.TryGetValue(propertyName, out var oldErrors);
                if ((oldErrors ?? new List<string>()).SequenceEqual(errors))
                {
                    return;
                }

                if (errors.Count == 0)
                {
                    _ErrorsByPropertyName.Remove(propertyName);
                }
                else
                {
                    _ErrorsByPropertyName[propertyName] = errors;
                }
            }

            ErrorsChanged?.Invoke(this, new DataErrorsChangedEventArgs(propertyName));
        }
        #endregion Private Methods
    }
}

using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using System.Web.Mvc;

namespace QuabeLor.Pages.MVC
{
    /// <summary>
    /// Data-annotations metadata whose display names, where no attribute gives one, come from the resource class
    /// <typeparamref name="TResources"/> by convention: the key "Type_Property", else the key "Property".
    /// </summary>
    public class ConventionalModelMetadataProvider<TResources> : DataAnnotationsModelMetadataProvider
    {
        private static readonly ResourceManager Resources =
            (ResourceManager)typeof(TResources).GetProperty("ResourceManager", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).GetValue(null, null);

        protected override ModelMetadata CreateMetadata(IEnumerable<Attribute> attributes, Type containerType, Func<object> modelAccessor, Type modelType, string propertyName)
        {
            var metadata = base.CreateMetadata(attributes, containerType, modelAccessor, modelType, propertyName);
            if (propertyName != null && metadata.DisplayName == null)
                metadata.DisplayName = Resources.GetString(containerType.Name + "_" + propertyName) ?? Resources.GetString(propertyName);
            return metadata;
        }
    }

    /// <summary>The default binder, except that decimal and floating-point values are read in the request's culture
    /// or, failing that, with a '.' decimal point (as scripts send them).</summary>
    public class CustomModelBinder : DefaultModelBinder
    {
        public override object BindModel(ControllerContext controllerContext, ModelBindingContext bindingContext)
        {
            var type = Nullable.GetUnderlyingType(bindingContext.ModelType) ?? bindingContext.ModelType;
            var value = bindingContext.ValueProvider.GetValue(bindingContext.ModelName);
            if (value == null || string.IsNullOrWhiteSpace(value.AttemptedValue) || (type != typeof(decimal) && type != typeof(double) && type != typeof(float)))
                return base.BindModel(controllerContext, bindingContext);
            bindingContext.ModelState.SetModelValue(bindingContext.ModelName, value);
            try { return value.ConvertTo(type, value.Culture); }
            catch (InvalidOperationException)
            {
                try { return value.ConvertTo(type, System.Globalization.CultureInfo.InvariantCulture); }
                catch (InvalidOperationException ex)
                {
                    bindingContext.ModelState.AddModelError(bindingContext.ModelName, ex);
                    return null;
                }
            }
        }
    }
}

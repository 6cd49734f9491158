// Stand-in for the DevExpress Utils ImageCollection and ImageCollectionStreamer, built on plain
// System.Windows.Forms for this project, with only the members the project calls. The project's
// image art is not available, so the collection holds no images, only the key names it is given.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevExpress.Utils
{
    /// <summary>Stand-in for the DevExpress ImageCollectionStreamer: the serialized images of an
    /// ImageCollection. Carries nothing here.</summary>
    public class ImageCollectionStreamer
    {
    }

    /// <summary>Stand-in for the DevExpress ImageCollection component.</summary>
    public class ImageCollection : Component, ISupportInitialize
    {
        private readonly ImageCollectionImages images = new ImageCollectionImages();

        public ImageCollection(IContainer container)
        {
            if (container != null)
                container.Add(this);
        }

        /// <summary>The serialized images; null is accepted (no images).</summary>
        public ImageCollectionStreamer ImageStream { get; set; }

        public ImageCollectionImages Images
        {
            get { return images; }
        }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }
    }

    /// <summary>The images of an ImageCollection; here only their key names.</summary>
    public class ImageCollectionImages
    {
        private readonly List<string> keys = new List<string>();

        /// <summary>Names the image at index. Works on an empty collection: the name is kept for
        /// that index.</summary>
        public void SetKeyName(int index, string name)
        {
            if (index < 0)
                throw new ArgumentOutOfRangeException("index");
            while (keys.Count <= index)
                keys.Add(string.Empty);
            keys[index] = name;
        }
    }

    /// <summary>Shared by the grid and tree list stand-ins: reads a bound data source's rows and
    /// their field values.</summary>
    internal static class DataItems
    {
        /// <summary>The rows of a data source (a DataTable gives its DataRowViews), or an empty
        /// list.</summary>
        internal static IList GetList(object dataSource)
        {
            IList list = dataSource == null ? null : ListBindingHelper.GetList(dataSource) as IList;
            return list ?? new object[0];
        }

        /// <summary>The value of the named field of a row, or null when the row or field is
        /// missing.</summary>
        internal static object GetValue(object item, string fieldName)
        {
            if (item == null || string.IsNullOrEmpty(fieldName))
                return null;
            PropertyDescriptor property = TypeDescriptor.GetProperties(item).Find(fieldName, true);
            return property == null ? null : property.GetValue(item);
        }
    }
}

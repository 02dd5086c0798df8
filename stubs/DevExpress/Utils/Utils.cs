// Stand-in for DevExpress Utils: DefaultBoolean, FormatType, ImageCollection and a collection base that reports changes.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.Utils
{
    public enum DefaultBoolean { True, False, Default }
    public enum FormatType { None, Numeric, DateTime, Custom }

    /// <summary>A collection that tells its owner when items come, go or change.</summary>
    public class CollectionWithChanges<T> : Collection<T>
    {
        internal Action Changed;
        public void AddRange(T[] vrpItems) { foreach (T vrlItem in vrpItems) Add(vrlItem); }
        protected override void InsertItem(int index, T item) { base.InsertItem(index, item); OnChanged(); }
        protected override void SetItem(int index, T item) { base.SetItem(index, item); OnChanged(); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); OnChanged(); }
        protected override void ClearItems() { base.ClearItems(); OnChanged(); }
        protected internal void OnChanged() { Changed?.Invoke(); }
    }

    /// <summary>The serialized images of a designer resource; none are held here.</summary>
    public class ImageCollectionStreamer
    {
        public List<Image> Images { get; } = new List<Image>();
    }

    public class ImageCollectionImages : CollectionWithChanges<Image>
    {
        private readonly List<string> vrcKeys = new List<string>();
        /// <summary>
        /// Key names are stored, but nothing here looks an image up by them, unlike DevExpress,
        /// whose image list can be indexed by key name.
        /// </summary>
        public void SetKeyName(int index, string name)
        {
            if (index >= Count) return;
            while (vrcKeys.Count <= index) vrcKeys.Add(null);
            vrcKeys[index] = name;
        }
    }

    public class ImageCollection : Component, ISupportInitialize
    {
        private ImageCollectionStreamer vrcImageStream;
        public ImageCollection() { }
        public ImageCollection(IContainer container) { container?.Add(this); }
        public Size ImageSize { get; set; } = new Size(16, 16);
        public ImageCollectionImages Images { get; } = new ImageCollectionImages();
        public ImageCollectionStreamer ImageStream
        {
            get { return vrcImageStream; }
            set
            {
                vrcImageStream = value;
                Images.Clear();
                if (value != null) foreach (Image vrlImage in value.Images) Images.Add(vrlImage);
            }
        }
        public void BeginInit() { }
        public void EndInit() { }
    }
}

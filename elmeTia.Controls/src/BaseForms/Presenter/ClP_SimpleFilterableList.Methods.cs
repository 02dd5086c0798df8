namespace elmeTia.Controls.BaseForms.Presenter
{
    public partial class ClP_SimpleFilterableList<T>
    {
        // Dane podaje wywołujący, a dodawanie, edycję i usuwanie obsługuje przez zdarzenia listy.
        public override bool Add()
        {
            return true;
        }

        public override bool Edit(T vrpChoosedObject)
        {
            return true;
        }

        public override bool Remove(T vrpChoosedObject)
        {
            return true;
        }

        protected internal override void LoadDataSource()
        { }
    }
}

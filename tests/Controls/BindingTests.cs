/*
 * Checks the binders that copy entity properties into editor controls and back.
 * ConnectEntityValuesToControl fills the bound editors and ConnectControlValuesToEntity writes
 * their values into the binder's entity or into one passed in. Bindings are declared with
 * Bind(property selector, control), and a child object gets its own Cl_Binder attached through
 * AddionalBinder. The tests cover text, check, calc, date and list controls, a dictionary look-up
 * filled from a class of static Cl_DictionaryType fields, clearing editors when the next entity is
 * empty, and a null child object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using elmeTia.Controls.BaseForms.Utilities.ControlEntityConnections;
using elmeTia.Controls.DictionaryEnumLookUpEdit.View;
using elmeTia.Utilities;
using elmeTia.Utilities.Reflection;
using Xunit;

namespace Tests.Controls
{
    public class BindingTests
    {
        public class Address { public string City { get; set; } }

        public class Person
        {
            public string Name { get; set; }
            public bool Active { get; set; }
            public decimal? Amount { get; set; }
            public DateTime Born { get; set; }
            public int Kind { get; set; }
            public int? Group { get; set; }
            public Address Address { get; set; }
            public List<BaseListTests.Item> Items { get; set; }
        }

        /// <summary>
        /// CreateDictionaryFromIDictionaryType builds the look-up entries from these static fields:
        /// key 1 "Hurt" and key 2 "Detal".
        /// </summary>
        public static class Kinds
        {
            public static Cl_DictionaryType Wholesale = new Cl_DictionaryType(1, "Hurt");
            public static Cl_DictionaryType Retail = new Cl_DictionaryType(2, "Detal");
        }

        [Fact]
        public void EntityBinder_CopiesEntityToControlsAndBack()
        {
            using (Form vrlHost = new Form())
            {
                TextEdit vrlName = new TextEdit(), vrlCity = new TextEdit();
                CheckEdit vrlActive = new CheckEdit();
                CalcEdit vrlAmount = new CalcEdit();
                DateEdit vrlBorn = new DateEdit();
                // With LoadDataSource off, the list does not load from its presenter on show, so
                // its rows come from the Items binding.
                BaseListTests.ItemList vrlItems = new BaseListTests.ItemList { LoadDataSource = false };
                vrlHost.Controls.AddRange(new Control[] { vrlName, vrlCity, vrlActive, vrlAmount, vrlBorn, vrlItems });
                vrlHost.Show();
                Person vrlPerson = new Person
                {
                    Name = "Jan", Active = true, Amount = 12.5m, Born = new DateTime(1990, 5, 1),
                    Address = new Address { City = "Kraków" }, Items = vrlItems.Presenter.Items
                };
                // The entity binder keeps vrlPerson, which the parameterless connect calls use;
                // the "as" turns the chained Bind result back into Cl_EntityBinder<Person>.
                Cl_EntityBinder<Person> vrlBinder = new Cl_EntityBinder<Person>(vrlPerson)
                    .Bind(p => p.Name, vrlName).Bind(p => p.Active, vrlActive).Bind(p => p.Amount, vrlAmount)
                    .Bind(p => p.Born, vrlBorn).Bind(p => p.Items, vrlItems) as Cl_EntityBinder<Person>;
                // City is reached through Person.Address by a child binder, so its edit shows and
                // writes the nested object's value.
                vrlBinder.AddionalBinder(p => p.Address, new Cl_Binder<Address>().Bind(a => a.City, vrlCity));

                vrlBinder.ConnectEntityValuesToControl();
                Assert.Equal(new object[] { "Jan", true, 12.5m, new DateTime(1990, 5, 1), "Kraków" },
                    new object[] { vrlName.Text, vrlActive.Checked, vrlAmount.Value, vrlBorn.DateTime, vrlCity.Text });

                // The trailing spaces are gone after the copy back ("Anna"), so text is trimmed on
                // its way to the entity.
                vrlName.Text = "Anna  ";
                vrlActive.Checked = false;
                // A null EditValue comes back as a null Amount rather than zero.
                vrlAmount.EditValue = null;
                vrlCity.Text = "Gdańsk";
                // The filter leaves only id 2 on screen; the check below shows the entity still
                // gets all three rows.
                vrlItems.Presenter.Filter = i => i.Id == 2;
                // Address is created here because the child binder only fills an existing object;
                // a null Address would be left null.
                Person vrlCopy = new Person { Address = new Address() };
                vrlBinder.ConnectControlValuesToEntity(vrlCopy);
                Assert.Equal("Anna", vrlCopy.Name);
                Assert.False(vrlCopy.Active);
                Assert.Null(vrlCopy.Amount);
                // The date edit was not touched, so the original birth date is copied over.
                Assert.Equal(new DateTime(1990, 5, 1), vrlCopy.Born);
                Assert.Equal("Gdańsk", vrlCopy.Address.City);
                // A filtered list gives back all its rows.
                Assert.Equal(3, vrlCopy.Items.Count);
            }
        }

        [Fact]
        public void DictionaryLookUp_OffersTheDictionary_AndTheChosenValueIsBound()
        {
            using (Form vrlHost = new Form())
            {
                Cl_DictionaryEnumLookUpEdit vrlEdit = new Cl_DictionaryEnumLookUpEdit();
                vrlHost.Controls.Add(vrlEdit);
                vrlHost.Show();
                // NullText is the prompt shown while nothing is chosen.
                vrlEdit.DataSource = Cl_ReflectionManager.CreateDictionaryFromIDictionaryType(typeof(Kinds));
                Assert.Equal("Wybierz typ", vrlEdit.Properties.NullText);

                Person vrlPerson = new Person { Kind = 2 };
                Cl_EntityBinder<Person> vrlBinder = new Cl_EntityBinder<Person>(vrlPerson).Bind(p => p.Kind, vrlEdit) as Cl_EntityBinder<Person>;
                vrlBinder.ConnectEntityValuesToControl();
                // Kind 2 is shown by its dictionary text, "Detal".
                Assert.Equal("Detal", vrlEdit.Text);

                // The look-up edit holds one inner ComboBox; index 0 picks the first entry, (1,
                // "Hurt").
                vrlEdit.Controls.OfType<ComboBox>().Single().SelectedIndex = 0;
                Assert.Equal(new KeyValuePair<int, string>(1, "Hurt"), vrlEdit.GetCurrentObject());
                vrlBinder.ConnectControlValuesToEntity();
                // The chosen key, not its text, is written back to Kind.
                Assert.Equal(1, vrlPerson.Kind);
            }
        }

        [Fact]
        public void EntityWithEmptyValues_ClearsWhatTheEntityBeforeShowed()
        {
            using (Form vrlHost = new Form())
            {
                TextEdit vrlName = new TextEdit();
                CalcEdit vrlAmount = new CalcEdit();
                Cl_DictionaryEnumLookUpEdit vrlGroup = new Cl_DictionaryEnumLookUpEdit();
                vrlHost.Controls.AddRange(new Control[] { vrlName, vrlAmount, vrlGroup });
                vrlHost.Show();
                vrlGroup.DataSource = Cl_ReflectionManager.CreateDictionaryFromIDictionaryType(typeof(Kinds));
                Cl_Binder<Person> vrlBinder = new Cl_Binder<Person>().Bind(p => p.Name, vrlName).Bind(p => p.Amount, vrlAmount).Bind(p => p.Group, vrlGroup);
                // The first entity fills the editors, so the next step can show they get cleared.
                vrlBinder.ConnectEntityValuesToControl(new Person { Name = "Jan", Amount = 12.5m, Group = 2 });

                Person vrlNext = new Person();
                // A new Person has null Name, Amount and Group; the editors are cleared instead of
                // keeping "Jan", 12.5 and 2.
                vrlBinder.ConnectEntityValuesToControl(vrlNext);
                Assert.Equal(new object[] { "", null }, new object[] { vrlName.Text, vrlGroup.EditValue });
                vrlBinder.ConnectControlValuesToEntity(vrlNext);
                // The cleared text edit gives an empty string for Name, while Amount and Group
                // come back as null.
                Assert.Equal(new object[] { "", null, null }, new object[] { vrlNext.Name, vrlNext.Amount, vrlNext.Group });
            }
        }

        [Fact]
        public void NestedBinder_LeavesAChildObjectThatIsNull()
        {
            using (TextEdit vrlCity = new TextEdit())
            {
                Person vrlPerson = new Person();
                // Only a child binder is registered, so City is the sole binding and it depends on
                // Address existing.
                Cl_Binder<Person> vrlBinder = new Cl_Binder<Person>().AddionalBinder(p => p.Address, new Cl_Binder<Address>().Bind(a => a.City, vrlCity));
                vrlBinder.ConnectEntityValuesToControl(vrlPerson);
                vrlBinder.ConnectControlValuesToEntity(vrlPerson);
                // Neither direction creates the missing Address.
                Assert.Null(vrlPerson.Address);
            }
        }
    }
}

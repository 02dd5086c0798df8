/*
 * Adds extension methods: two pass an appearance preset or colors on to Cl_AppearanceManager, and
 * Foreach runs an action on every item.
 */
using System.Collections.Generic;
using System;
using elmeTia.Utilities.AppearanceManager;
using DevExpress.Utils;
using System.Drawing;

namespace elmeTia.Utilities.Extensions
{
	public static class Cl_Extensions
	{
		public static void SetPreset(this AppearanceObject vrpObject, E_AppearancePreset vrpPreset)
		{
			Cl_AppearanceManager.SetAppearance(vrpObject, vrpPreset);
		}

		public static void SetColor(this AppearanceObject vrpObject,
								Color vrpBackColor, Color vrpBackColor2, Color vrpForeColor)
		{
			Cl_AppearanceManager.SetAppearance(vrpObject, vrpBackColor, vrpBackColor2, vrpForeColor);
		}

		/// <summary>
		/// Runs eagerly and returns the same sequence, not a copy, so a lazily built sequence is
		/// enumerated again by whoever uses the result.
		/// </summary>
		public static IEnumerable<T> Foreach<T>(this IEnumerable<T> vrpIEnumerable, Action<T> vrpAction)
		{
			foreach (var vrlItem in vrpIEnumerable)
			{
				vrpAction(vrlItem);
			}

			return vrpIEnumerable;
		}
	}
}

/*
 * Keeps the application's merged resource dictionaries in step with an extension point. On
 * initialization it merges every dictionary the point currently holds. During recomposition it
 * removes the outgoing dictionaries before the change and adds the incoming ones after it.
 * Disposal detaches the handlers and removes what the point still holds. Add and Remove marshal
 * onto the application's dispatcher when called from another thread.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using ALVATRO.ToolPattern;
using ALVATRO.ToolPattern.ComponentModel;
using ALVATRO.ToolPattern.Extensibility;

namespace ALVATRO.Workbench.Hosting
{
   public class ResourcesManager : ComponentBase, IResourcesManager
   {
      private readonly IExtensionPoint<ResourceDictionary> extensionPoint;
      private readonly Application application;

      public ResourcesManager(IExtensionPoint<ResourceDictionary> extensionPoint, Application application)
      {
         Requires.NotNull(extensionPoint, "extensionPoint");
         Requires.NotNull(application, "application");

         this.extensionPoint = extensionPoint;
         this.application = application;
      }

      /// <summary>
      /// The extension point itself is enumerated as the current set of dictionaries; they are
      /// merged before recomposition handlers are attached.
      /// </summary>
      protected override void InitializeComponent()
      {
         Add(this.extensionPoint);

         this.extensionPoint.Recomposing += OnExtensionPointRecomposing;
         this.extensionPoint.Recomposed += OnExtensionPointRecomposed;
      }

      private void Add(IEnumerable<ResourceDictionary> dictionaries)
      {
         if (this.application.CheckAccess())
         {
            foreach (ResourceDictionary dictionary in dictionaries)
            {
               this.application.Resources.MergedDictionaries.Add(dictionary);
            }
         }
         else
         {
            // Invoke blocks until Add has run again on the UI thread, where CheckAccess then
            // succeeds.
            this.application.Dispatcher.Invoke((Action<IEnumerable<ResourceDictionary>>)Add, dictionaries);
         }
      }
      private void Remove(IEnumerable<ResourceDictionary> dictionaries)
      {
         if (this.application.CheckAccess())
         {
            foreach (ResourceDictionary dictionary in dictionaries)
            {
               // A dictionary that is not in MergedDictionaries is skipped, because
               // Collection.Remove returns false for it.
               this.application.Resources.MergedDictionaries.Remove(dictionary);
            }
         }
         else
         {
            this.application.Dispatcher.Invoke((Action<IEnumerable<ResourceDictionary>>)Remove, dictionaries);
         }
      }

      private void OnExtensionPointRecomposing(object sender, RecomposeEventArgs<ResourceDictionary> e)
      {
         Remove(e.RemoveValues);
      }
      private void OnExtensionPointRecomposed(object sender, RecomposeEventArgs<ResourceDictionary> e)
      {
         Add(e.AddValues);
      }

      protected override void Dispose(bool disposing)
      {
         if (disposing)
         {
            this.extensionPoint.Recomposing -= OnExtensionPointRecomposing;
            this.extensionPoint.Recomposed -= OnExtensionPointRecomposed;

            // The handlers are already detached, so only the dictionaries held at this point are
            // removed.
            Remove(this.extensionPoint);
         }
      }
   }
}

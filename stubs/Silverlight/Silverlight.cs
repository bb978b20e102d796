// Stand-in for the Silverlight runtime and its browser host, which no registry here serves: only the
// members that src/ and its XAML use. It draws nothing; the members marked as the host's stand for the
// browser plug-in that starts the application, raises its events and runs its dispatcher.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml.Linq;

namespace System.Windows
{
	public class Application
	{
		public event EventHandler<StartupEventArgs> Startup;

		public event EventHandler Exit;

		public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

		public FrameworkElement RootVisual { get; set; }

		// Builds the elements of "/Assembly;component/File.xaml", embedded as File.xaml, on component, its root.
		public static void LoadComponent(object component, Uri resourceLocator)
		{
			string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(";component/");
			using (Stream stream = Assembly.Load(parts[0]).GetManifestResourceStream(parts[1]))
			{
				Build(component, component, XElement.Load(stream));
			}
		}

		private static void Build(object component, object target, XElement element)
		{
			Type type = target.GetType();
			foreach (XAttribute attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration))
			{
				EventInfo eventInfo = type.GetEvent(attribute.Name.LocalName);
				PropertyInfo property = type.GetProperty(attribute.Name.LocalName);
				if (attribute.Name == "{http://schemas.microsoft.com/winfx/2006/xaml}Name")
				{
					((FrameworkElement)component).names[attribute.Value] = target;
				}
				else if (eventInfo != null)
				{
					eventInfo.AddEventHandler(target, Delegate.CreateDelegate(eventInfo.EventHandlerType, component, attribute.Value));
				}
				else if (property != null)
				{
					property.SetValue(target, attribute.Value.StartsWith("{Binding ") ? new Binding(attribute.Value.Substring("{Binding ".Length).TrimEnd('}')) : attribute.Value);
				}
				// Other attributes (x:Class, and those that only lay out) are passed over.
			}
			foreach (XElement child in element.Elements())
			{
				string[] name = child.Name.LocalName.Split('.');
				if (name.Length == 1)
				{
					Add(target, type.GetProperty("Children") ?? type.GetProperty("Content"), Create(component, child));
				}
				else if (type.GetProperty(name[1]) is PropertyInfo property)
				{
					// A property element; those of properties that only lay out are passed over.
					foreach (XElement item in child.Elements())
					{
						Add(target, property, Create(component, item));
					}
				}
			}
		}

		private static object Create(object component, XElement element)
		{
			Type type;
			if (element.Name.NamespaceName == "http://schemas.microsoft.com/winfx/2006/xaml/presentation")
			{
				type = typeof(Grid).Assembly.GetType("System.Windows.Controls." + element.Name.LocalName, true);
			}
			else
			{
				string[] parts = element.Name.NamespaceName.Substring("clr-namespace:".Length).Split(";assembly=");
				Assembly assembly = parts.Length == 2 ? Assembly.Load(parts[1]) : component.GetType().Assembly;
				type = assembly.GetType(parts[0] + "." + element.Name.LocalName, true);
			}
			object target = Activator.CreateInstance(type);
			Build(component, target, element);
			return target;
		}

		private static void Add(object target, PropertyInfo property, object child)
		{
			IList list = property.GetValue(target) as IList;
			if (list != null)
			{
				list.Add(child);
			}
			else
			{
				property.SetValue(target, child);
			}
		}

		// The host's part: it starts the app and puts RootVisual into the live tree, presses buttons, and ends the app.
		public void HostStart()
		{
			this.Run(() => this.Startup?.Invoke(this, new StartupEventArgs()));
			this.Run(() => this.RootVisual.RaiseLoaded());
		}

		public void HostPress(Button button)
		{
			this.Run(button.RaiseClick);
		}

		public void HostExit()
		{
			this.Run(() => this.Exit?.Invoke(this, EventArgs.Empty));
		}

		// Runs an event's handlers, then what they queued; an escaped exception goes to UnhandledException,
		// and stops the host where it is left unhandled there.
		private void Run(Action action)
		{
			try
			{
				action();
			}
			catch (Exception exception)
			{
				ApplicationUnhandledExceptionEventArgs e = new ApplicationUnhandledExceptionEventArgs { ExceptionObject = exception };
				this.UnhandledException?.Invoke(this, e);
				if (!e.Handled)
				{
					throw;
				}
			}
			if (Deployment.Current.Dispatcher.queue.TryDequeue(out Action next))
			{
				this.Run(next);
			}
		}
	}

	public class StartupEventArgs : EventArgs
	{
	}

	public class ApplicationUnhandledExceptionEventArgs : EventArgs
	{
		public Exception ExceptionObject { get; internal set; }

		public bool Handled { get; set; }
	}

	public class Deployment
	{
		public static Deployment Current { get; } = new Deployment();

		public Dispatcher Dispatcher { get; } = new Dispatcher();
	}

	public class Dispatcher
	{
		internal readonly Queue<Action> queue = new Queue<Action>();

		public void BeginInvoke(Action action)
		{
			this.queue.Enqueue(action);
		}
	}

	public class DependencyProperty
	{
		/// <summary>
		/// Here the name, types and metadata are ignored, so GetValue on a property never set gives
		/// null. In Silverlight it gives the default value from the metadata, and the metadata's
		/// change callback runs on each SetValue.
		/// </summary>
		public static DependencyProperty Register(string name, Type propertyType, Type ownerType, object typeMetadata)
		{
			return new DependencyProperty();
		}
	}

	public class DependencyObject
	{
		private readonly Dictionary<DependencyProperty, object> values = new Dictionary<DependencyProperty, object>();

		public object GetValue(DependencyProperty property)
		{
			return this.values.GetValueOrDefault(property);
		}

		public void SetValue(DependencyProperty property, object value)
		{
			this.values[property] = value;
		}
	}

	public class FrameworkElement : DependencyObject
	{
		internal readonly UIElementCollection children;
		internal readonly Dictionary<string, object> names = new Dictionary<string, object>();

		public FrameworkElement()
		{
			this.children = new UIElementCollection(this);
		}

		public event RoutedEventHandler Loaded;

		public FrameworkElement Parent { get; internal set; }

		/// <summary>
		/// Only names recorded by LoadComponent on the root component are found, so on an element
		/// that is not a loaded root this gives null. Silverlight searches the element's whole XAML
		/// namescope.
		/// </summary>
		public object FindName(string name)
		{
			return this.names.GetValueOrDefault(name);
		}

		protected void AddLogicalChild(FrameworkElement child)
		{
			this.children.Add(child);
		}

		internal void RaiseLoaded()
		{
			this.Loaded?.Invoke(this, new RoutedEventArgs());
			foreach (FrameworkElement child in this.children)
			{
				child.RaiseLoaded();
			}
		}
	}

	public class RoutedEventArgs : EventArgs
	{
	}

	public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

	public class PropertyPath
	{
		public PropertyPath(string path)
		{
			this.Path = path;
		}

		public string Path { get; private set; }
	}
}

namespace System.Windows.Data
{
	public class Binding
	{
		public Binding(string path)
		{
			this.Path = new PropertyPath(path);
		}

		public PropertyPath Path { get; private set; }
	}
}

namespace System.Windows.Controls
{
	public class UIElementCollection : Collection<FrameworkElement>
	{
		private readonly FrameworkElement owner;

		internal UIElementCollection(FrameworkElement owner)
		{
			this.owner = owner;
		}

		protected override void InsertItem(int index, FrameworkElement item)
		{
			item.Parent = this.owner;
			base.InsertItem(index, item);
		}
	}

	public class Panel : FrameworkElement
	{
		public UIElementCollection Children
		{
			get { return this.children; }
		}
	}

	public class Grid : Panel
	{
	}

	public class StackPanel : Panel
	{
	}

	public class ContentControl : FrameworkElement
	{
		private object content;

		public object Content
		{
			get
			{
				return this.content;
			}
			set
			{
				this.content = value;
				if (value is FrameworkElement child)
				{
					this.AddLogicalChild(child);
				}
			}
		}
	}

	public class UserControl : ContentControl
	{
	}

	public class Button : ContentControl
	{
		public event RoutedEventHandler Click;

		internal void RaiseClick()
		{
			this.Click?.Invoke(this, new RoutedEventArgs());
		}
	}

	public class TextBlock : FrameworkElement
	{
		public string Text { get; set; }
	}

	public class TextBox : FrameworkElement
	{
		public string Text { get; set; }
	}
}

namespace System.Windows.Browser
{
	public static class HtmlPage
	{
		public static HtmlWindow Window { get; } = new HtmlWindow();
	}

	public class HtmlWindow
	{
		// No script engine here: the script goes to standard error, as the browser's error console shows it.
		public object Eval(string code)
		{
			Console.Error.WriteLine(code);
			return null;
		}
	}
}

// Namespaces that src/ names only in using lines.
namespace System.Windows.Ink
{
	internal class Stroke
	{
	}
}

namespace System.Windows.Media.Animation
{
	internal class Storyboard
	{
	}
}

namespace System.Windows.Documents
{
	internal class Run
	{
	}
}

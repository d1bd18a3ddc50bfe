using TallaRen.Vesta.Common;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Configurator.Models;
using TallaRen.Vesta.Configurator.Services.Interfaces;
using TallaRen.Vesta.Configurator.ViewModels.Windows;
using TallaRen.Vesta.Configurator.Views.Window;
using TallaRen.Vesta.Monitoring.Service;
using TallaRen.Vesta.Vesta.DB;
using TallaRen.Vesta.VestaSdk;
using TallaRen.Vesta.VestaSdk.Event;
using DevExpress.Mvvm;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.IO;

namespace TallaRen.Vesta.Configurator.Services
{
	/// <summary>
	/// Service for searching devices by port.
	/// </summary>
	internal sealed class SearchService : ISearchService, INotifyPropertyChanged
	{
		#region Fields

		/// <summary>
		/// File path.
		/// </summary>
		private static readonly string fileName = $"\"{Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ReadDoc.xml")}\"";

		/// <summary>
		/// Packet search of devices.
		/// </summary>
		private Task? searchPanels;

		/// <summary>
		/// List of available panels.
		/// </summary>
		public ObservableCollection<ReadPanel> Panels { get; set; } = new ObservableCollection<ReadPanel>();

		/// <summary>
		/// Search panel visibility.
		/// </summary>
		private bool searchVisibility;

		/// <summary>
		/// Mutex.
		/// </summary>
		private Mutex? sem;
		#endregion

		#region Private properties

		/// <summary>
		/// Token.
		/// </summary>
		private CancellationTokenSource? cancelTokenSource { get; set; }

		#endregion

		#region Public properties

		/// <summary>
		/// The Changed event is raised when the value of the search panel has changed.
		/// </summary>
		public event PropertyChangedEventHandler? PropertyChanged;

		/// <summary>
		/// COM-port name.
		/// </summary>
		public string ComPort { get; set; } = null!;

		/// <summary>
		/// Search panel visibility.
		/// </summary>
		public bool SearchVisibility 
		{ 
			get => searchVisibility;
			set => Set(ref searchVisibility, value);
		}

		#endregion

		#region Methods

		/// <summary>
		/// Close port.
		/// </summary>
		public void CloseMutex()
		{
            try
            {
                Panels.Clear();
                ComPort = string.Empty;
                // ReleaseMutex throws if this thread does not own the mutex; the empty catch makes
                // closing always succeed.
                sem?.ReleaseMutex(); 
            }
            catch { }
        }

		/// <summary>
		/// Reading the device configuration.
		/// </summary>
		/// <param name="manager">Repository manager.</param>
		/// <param name="selectedPanels">List of selected panels.</param>
		public void OnReadConfiguration(IRepositoryManager manager, List<ReadPanel> selectedPanels)
		{
			// Stop the background search and wait for it to finish so its SDK instance releases
			// the port before a new one is opened.
			cancelTokenSource?.Cancel();
			searchPanels?.Wait();

			var readProgress = new ReadProgressViewModel(manager);

			// Write If no panel has been selected.
			if (selectedPanels.Count == 0)
			{
				readProgress.WriteElements.Add(new WriteElement() 
				{ 
					Name = ResManager.Config, 
					Arguments = $"/{ComPort} {fileName}",
					Mode = EDeviceMode.Panel
				});
			}
			else
			{
				// Devices are listed in mode order: panels, then keyboards, then Modbus extenders, the
				// order in which ReadProgressViewModel reads them.
				selectedPanels.OrderBy(item => item.Mode).ForEach(item =>
				{
					readProgress.WriteElements.Add(new WriteElement()
					{
						Name = $"{ResManager.Config} {item.Type}",
						Arguments = $"/{ComPort} /{item.SerialNumber} /F {fileName}",
						Mode = item.Mode
					});
				});
			}

			new ProgressWindow()
			{
				Title = ResManager.ReadProgressDevice,
				DataContext = readProgress,
				WindowStartupLocation = WindowStartupLocation.CenterOwner,
				Owner = App.CurrentWindow
			}.ShowDialog();

			// Releases the port mutex taken in OnSearchDevice; this must run on the same thread
			// that called WaitOne.
			sem!.ReleaseMutex();
		}

		/// <summary>
		/// Determines whether to read the configuration from the new panel, KI, or ICMB.
		/// </summary>
		/// <param name="manager">Repository manager.</param>
		/// <param name="splashScreenService">Splash screen service.</param>
		/// <param name="selectedPanels">List of selected panels.</param>
		/// <param name="useExDevices">Indication of the use of detector devices OF the B series.</param>
		public void OnReadConfiguration(IRepositoryManager manager, ISplashScreenService splashScreenService, List<ReadPanel> selectedPanels, bool useExDevices)
		{
			cancelTokenSource?.Cancel();
			searchPanels?.Wait();

			var sdk = new PanelSdk();

			using (sdk)
			{
				sdk.Initialize(ComPort, PanelSdk.DefaultAddress, new NLogLogger(App.Logger), false);

				selectedPanels.ForEach(item =>
				{
					splashScreenService.ShowSplashScreen();

					// The SDK call runs on the thread pool and is waited on synchronously;
					// item.SerialNumber must parse as a uint.
					var deviceSerialNumbers = Task.Run(() => sdk.GetDeviceSerials(uint.Parse(item.SerialNumber))).Result.ToList();

					if (deviceSerialNumbers.Count > 0)
					{
						var readViewModel = new DeviceListViewModel(deviceSerialNumbers, item.SerialNumber, manager, useExDevices);
						var readWindow = new DeviceListWindow
						{
							DataContext = readViewModel,
							WindowStartupLocation = WindowStartupLocation.CenterOwner,
							Owner = App.CurrentWindow
						};

						splashScreenService.HideSplashScreen();
						readWindow.ShowDialog();
					}
					else
					{
						splashScreenService.HideSplashScreen();
					}
				});

				sem!.ReleaseMutex();
			}
		}

		/// <summary>
		/// Searching for devices.
		/// </summary>
		/// <param name="onlyPanel">Search only panels.</param>
		public void OnSearchDevice(bool onlyPanel)
		{
			// The named mutex is shared across processes, so only one search or read holds a given
			// COM port at a time; it is released by the read methods or CloseMutex.
			sem = new Mutex(false, $"LockComPort{ComPort}");
			sem.WaitOne();

			cancelTokenSource = new CancellationTokenSource();
			// The search stops on its own after 120 000 ms (two minutes) even if nobody cancels
			// it.
			cancelTokenSource.CancelAfter(120_000);

			searchPanels = new Task(() => SearchPanels(onlyPanel));
			searchPanels.Start();
		}

		/// <summary>
		/// Get a unique code for a device/panel.
		/// </summary>
		/// <param name="serial">Device/panel serial number.</param>
		/// <param name="splashScreenService">Splash screen service.</param>
		/// <returns>Device access key.</returns>
		public string GetAccessKey(string serial, ISplashScreenService splashScreenService)
		{
			cancelTokenSource?.Cancel();
			searchPanels?.Wait();

			var sdk = new PanelSdk();

			using (sdk)
			{
				sdk.Initialize(ComPort, PanelSdk.DefaultAddress, new NLogLogger(App.Logger), false);

				splashScreenService.ShowSplashScreen();
				// The serial must parse as an Int32 before it is cast to uint.
				var accessKey = Task.Run(() => sdk.GetAccessKey((uint)Convert.ToInt32(serial))).Result;
				splashScreenService.HideSplashScreen();

				return accessKey;
			}
		}

		/// <summary>
		/// Cancellation of a search task.
		/// </summary>
		public void Cancel()
		{
			cancelTokenSource?.Cancel();
		}

		/// <summary>
		/// Searching for devices.
		/// </summary>
		private void SearchPanels(bool onlyPanel)
		{
			using var sdk = new PanelSdk();

			sdk.Initialize(ComPort, PanelSdk.DefaultAddress, new NLogLogger(App.Logger), false);

			SearchVisibility = true;
			OnPropertyChanged(nameof(SearchVisibility));

			try
			{
				while (!cancelTokenSource!.IsCancellationRequested)
				{
					sdk.GetEvents().ForEach(item =>
					{
						if (item.Item1 == EEventType.Panel)
						{
							var ev = item.Item2 as PanelEvent;

							// A panel already in the list is skipped, so repeated events from the
							// same serial add it only once.
							if (Panels.FirstOrDefault(it => ev is not null && it.SerialNumber == ev!.Serial.ToString()) is null)
							{
								// Panels is bound to the UI, so it is changed only on the
								// dispatcher thread.
								Application.Current.Dispatcher.Invoke(() =>
								{
									if (onlyPanel)
									{
										// Serials from 10 300 000 up are panels; 10 200 000 to 10
										// 299 999 are keyboards; anything lower is ICMB.
										if (ev?.Serial >= 10_300_000)
											Panels.Add(new ReadPanel
											{
												SerialNumber = ev!.Serial.ToString(),
												Type = ResManager.Panel,
												Mode = EDeviceMode.Panel
											});
									}
									else
									{
										Panels.Add(new ReadPanel
										{
											SerialNumber = ev?.Serial.ToString()!,
											Type = ev?.Serial >= 10_300_000 ? ResManager.Panel : ev?.Serial >= 10_200_000 ? ResManager.Keyboard : ResManager.ICMBName,
											Mode = ev?.Serial >= 10_300_000 ? EDeviceMode.Panel : ev?.Serial >= 10_200_000 ? EDeviceMode.Keyboard : EDeviceMode.IC
										});
									}
								});
							}
						}
					});

					// Polls events once per second; cancellation is checked only between polls, so
					// a stop can take up to a second.
					Thread.Sleep(1_000);
				}
			}
			catch { }

			// Runs after the loop ends or throws, so the search indicator is always hidden.
			SearchVisibility = false;
		}

		/// <summary>
		/// Determines whether the specified property value has changed and performs the necessary actions.
		/// </summary>
		/// <typeparam name="T">Object type.</typeparam>
		/// <param name="field">New value.</param>
		/// <param name="value">Old value.</param>
		/// <param name="propertyName">Immediate caller name.</param>
		private void Set<T>(ref T field, T value, [CallerMemberName] string propertyName = null!)
		{
			if (Equals(field, value))
				return;

			field = value;
			OnPropertyChanged(propertyName);
		}

		/// <summary>
		/// Event param notifications.
		/// </summary>
		/// <param name="propertyName">Immediate caller name.</param>
		private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
		{
			PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
		}

		#endregion
	}
}

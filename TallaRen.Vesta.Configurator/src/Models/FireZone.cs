/*
 * Turns a zone-type ray into one row of the fire-zone report. The row holds the ray's name,
 * address and algorithm, its logical element's child devices spread over four columns, and
 * separate fire, attention and defect device lists. No list it exposes is ever empty: an empty
 * source becomes a single blank DeviceReport. Each of the three status lists also gets a
 * visibility value that is Collapsed when its source is empty.
 */
using System.Linq;
using System.Windows;
using TallaRen.Vesta.Common.Enums;
using TallaRen.Vesta.Vesta.DB.Entities;
using TallaRen.Vesta.Vesta.DB.Entities.Devices;
using DevExpress.Mvvm;

namespace TallaRen.Vesta.Configurator.Models
{
    internal sealed class FireZone : ViewModelBase
    {
        public FireZone(Ray ray)
        {
            Name = ray.Name;
            Address = ray.AddressString;
            Algorithm = ray.Algorithm;
            // Children are dealt round-robin into four columns. For example, six children with
            // indices 0 to 5 give column 0 = [0,4], column 1 = [1,5], column 2 = [2] and column 3
            // = [3].
            var elements = Split(ray.LogicalElement.Children.Select(it => new DeviceReport(it)), 4);

            // Fewer than four children yield fewer groups, so each missing column falls back to
            // one blank report. No children at all gives four blank columns.
            Devices = elements.Count > 0 ? elements[0] : new List<DeviceReport> { new() };
            Devices2 = elements.Count > 1 ? elements[1] : new List<DeviceReport> { new() };
            Devices3 = elements.Count > 2 ? elements[2] : new List<DeviceReport> { new() };
            Devices4 = elements.Count > 3 ? elements[3] : new List<DeviceReport> { new() };

            // Each status device is cast to Device before wrapping. An empty list gets one blank
            // report, and the visibility on the next line hides it.
            FireDevices = ray.FireDevicesList.Any() ? ray.FireDevicesList.Select(it => new DeviceReport(it as Device)).ToList() : new List<DeviceReport>{new DeviceReport()};
            FireDevicesVisibility = ray.FireDevicesList.Any() ? Visibility.Visible : Visibility.Collapsed;
            
            AttentionDevices = ray.AttentionDevicesList.Any() ? ray.AttentionDevicesList.Select(it => new DeviceReport(it as Device)).ToList() : new List<DeviceReport>{new DeviceReport()};
            AttentionDevicesVisibility = ray.AttentionDevicesList.Any() ? Visibility.Visible : Visibility.Collapsed;
            
            DefectDevices = ray.DefectDevicesList.Any() ? ray.DefectDevicesList.Select(it => new DeviceReport(it as Device)).ToList() : new List<DeviceReport>{new DeviceReport()};
            DefectDevicesVisibility = ray.DefectDevicesList.Any() ? Visibility.Visible : Visibility.Collapsed;
        }

        public string Name { get; set; }
        public string Address { get; set; }
        public EAlgorithm Algorithm { get; set; }
        public List<DeviceReport> Devices { get; set; }
        public List<DeviceReport> Devices2 { get; set; }
        public List<DeviceReport> Devices3 { get; set; }
        public List<DeviceReport> Devices4 { get; set; }

        public List<DeviceReport> FireDevices { get; set; }
        public Visibility FireDevicesVisibility { get; set; }

        public List<DeviceReport> AttentionDevices { get; set; }
        public Visibility AttentionDevicesVisibility { get; set; }

        public List<DeviceReport> DefectDevices { get; set; }
        public Visibility DefectDevicesVisibility { get; set; }

        /// <summary>
        /// The value is the element's index modulo count. GroupBy keeps groups in order of first
        /// appearance, so group k holds the elements whose index mod count equals k, in source
        /// order. A source of n items yields min(n, count) lists.
        /// </summary>
        private static List<List<T>> Split<T>(IEnumerable<T> source, int count)
        {
            return source
                .Select((value, index) => new { Index = index % count, Value = value })
                .GroupBy(pair => pair.Index)
                .Select(grp => grp.Select(g => g.Value).ToList())
                .ToList();
        }
    }
}

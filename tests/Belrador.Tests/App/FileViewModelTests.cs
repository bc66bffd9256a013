using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using Belrador.Modbus.Enums;
using Belrador.MVVM.ViewModels.Base;
using TalreBex.Infrastructure.Constants;
using TalreBex.Infrastructure.Directories;
using TalreBex.Modules.Configuration.ViewModels;
using TalreBex.Modules.LeakCheck.ViewModels;
using TalreBex.Modules.Methods.Models;
using TalreBex.Modules.Methods.ViewModels;
using TalreBex.Modules.Override.ViewModels;
using Xunit;

namespace Belrador.Tests.App
{
    /// <summary>
    /// The METHOD tab and SETTINGS files: save and load back; the ranges a value of these and of
    /// the LEAK CHECK file must keep.
    /// </summary>
    [Collection("App")]
    public class FileViewModelTests
    {
        public FileViewModelTests()
        {
            Paths.Current.CreateDirectories();
        }

        [Fact]
        public void MethodFile_SavesAndLoadsBack()
        {
            var method = new MethodViewModel();
            method.LoadDefaultFile();
            Assert.True(File.Exists(Paths.Current.Methods + "Default." + FileExtensions.METHOD));

            method.HeatedCycles = 5;
            method.UnheatedCycles = 0;
            method.HighVacPressure = 250;
            method.DiluentPressure = 0;
            method.CycleIsolationAndEvacuation = true;
            var path = Paths.Current.Methods + "Saved." + FileExtensions.METHOD;
            Assert.True(method.SaveToPath(path));

            var loaded = new MethodViewModel();
            Assert.True(loaded.LoadFromPath(path));
            Assert.Equal(path, loaded.FileName);
            Assert.Equal(5, loaded.HeatedCycles);
            Assert.Equal(0, loaded.UnheatedCycles);
            Assert.Equal(250, loaded.HighVacPressure);
            Assert.Equal(0, loaded.DiluentPressure);
            Assert.True(loaded.CycleIsolationAndEvacuation);
        }

        /// <summary>
        /// A repeated extension is trimmed from the file name only, never from its folders.
        /// </summary>
        [Fact]
        public void MethodFile_SavedInAFolderNamedLikeItsExtension_KeepsThatFolder()
        {
            var folder = Paths.Current.Methods + "Runs." + FileExtensions.METHOD + "\\";
            Directory.CreateDirectory(folder);
            var method = new MethodViewModel();

            Assert.True(method.SaveToPath(folder + "Saved." + FileExtensions.METHOD));
            Assert.Equal(folder + "Saved." + FileExtensions.METHOD, method.FileName);
            Assert.True(method.SaveToPath(folder + "Twice." + FileExtensions.METHOD + "." + FileExtensions.METHOD));
            Assert.Equal(folder + "Twice." + FileExtensions.METHOD, method.FileName);
        }

        /// <summary>
        /// A file view model that has not set its extension yet.
        /// </summary>
        private sealed class NoExtensionFile : IOViewModelBase<MethodModel>
        {
            protected override MethodModel Model { get; set; } = new MethodModel();

            protected override void SetModelDefaultValues()
            {
            }
        }

        [Fact]
        public void ExportFormat_SetBeforeTheExtension_IsKept()
        {
#pragma warning disable CS0618 // the obsolete name is the one that failed
            var file = new NoExtensionFile { SelectedExportFormat = FileExtensions.METHOD };
#pragma warning restore CS0618

            Assert.Equal(FileExtensions.METHOD, file.DefaultSelectedExportFormat);
        }

        [Fact]
        public void ConfigurationAndOverrideFiles_SaveAndLoadBack()
        {
            var configuration = new ConfigurationViewModel();
            configuration.LoadDefaultFile();
            configuration.HighVacOffMTorr = 120;
            configuration.InstrumentId = "Lab 2";
            var configurationPath = Paths.Current.Configuration + "Saved." + FileExtensions.CONFIGURATION;
            Assert.True(configuration.SaveToPath(configurationPath));

            var loadedConfiguration = new ConfigurationViewModel();
            Assert.True(loadedConfiguration.LoadFromPath(configurationPath));
            Assert.Equal(120, loadedConfiguration.HighVacOffMTorr);
            Assert.Equal("Lab 2", loadedConfiguration.InstrumentId);

            var overrides = new OverrideViewModel();
            overrides.LoadDefaultFile();
            overrides.UnicardComport = 7;
            overrides.Oven2Controller = OvenControllerType.OV_4x8;
            var overridePath = Paths.Current.Configuration + "Saved." + FileExtensions.OVERRIDE;
            Assert.True(overrides.SaveToPath(overridePath));

            var loadedOverrides = new OverrideViewModel();
            Assert.True(loadedOverrides.LoadFromPath(overridePath));
            Assert.Equal(7, loadedOverrides.UnicardComport);
            Assert.Equal(OvenControllerType.OV_4x8, loadedOverrides.Oven2Controller);
        }

        /// <summary>
        /// The view models' own validation rules, asked through DataAnnotations as the file view
        /// model base asks them (setting the value would raise ErrorsChanged, whose handler names
        /// WPF and cannot run here). Each value just outside its range is rejected, the bound next
        /// to it is kept.
        /// </summary>
        [Theory]
        [InlineData(typeof(MethodViewModel), nameof(MethodViewModel.HeaterSetPoint), 156, 155)]
        [InlineData(typeof(MethodViewModel), nameof(MethodViewModel.UnheatedCycles), 0, 1)]
        [InlineData(typeof(ConfigurationViewModel), nameof(ConfigurationViewModel.HighVacOffMTorr), 49, 50)]
        [InlineData(typeof(LeakCheckViewModel), nameof(LeakCheckViewModel.HoldVacuumDuration), 0.1, 0.2)]
        public void FileViewModel_RejectsAValueOutOfItsRange(Type viewModelType, string property, double outside, double bound)
        {
            // A new method has no heated cycles, so it needs at least one unheated cycle.
            var viewModel = Activator.CreateInstance(viewModelType);
            var propertyType = viewModelType.GetProperty(property).PropertyType;
            var context = new ValidationContext(viewModel) { MemberName = property };

            Assert.False(Validator.TryValidateProperty(Convert.ChangeType(outside, propertyType), context, new List<ValidationResult>()));
            Assert.True(Validator.TryValidateProperty(Convert.ChangeType(bound, propertyType), context, new List<ValidationResult>()));
        }
    }
}

/*
 * Stores FitbitPackage rows in a SQLite table through sqlite-net. Times are converted to UTC on
 * save and back to a device time zone on read. The constructor prepares the table first, either by
 * adding columns the stored table lacks or by creating it, so later calls work against the current
 * schema. SaveAll skips packages whose key is already stored and raises NewFitbitPackageReceived
 * once per call when anything was inserted. GetAll removes duplicate rows as a side effect of
 * reading, and PurgeDataBefore deletes rows by fetch time; both SaveAll and PurgeDataBefore run
 * their work through the injected task service.
 */
using System.Reflection;
using Component.Contracts;
using Component.Core.Logging;
using Component.Wellbeing.Contracts.Models;
using Component.Wellbeing.Data.Processing.Utils;
using Microsoft.Extensions.Logging;
using SQLite;

namespace Component.Wellbeing.Data.Processing.Services;

public class FitbitPackageSqLiteRepository : IFitbitPackageRepository
{
	private readonly SQLiteConnection _sqLiteDbConnection;
	private readonly ILogger<FitbitPackageSqLiteRepository> _logger;
	private readonly ITaskService _taskService;
	private readonly IDateTimeConverter _dateTimeConverter;

	public event EventHandler NewFitbitPackageReceived
	{
		add => _newFitbitPackageAvailableHandler += value;
		remove => _newFitbitPackageAvailableHandler -= value;
	}

	/// <summary>
	/// Backing delegate for NewFitbitPackageReceived; only SaveAll invokes it.
	/// </summary>
	private EventHandler _newFitbitPackageAvailableHandler;

	public FitbitPackageSqLiteRepository(
		SQLiteConnection sqLiteDbConnection,
		ILogger<FitbitPackageSqLiteRepository> logger,
		ITaskService taskService,
		IDateTimeConverter dateTimeConverter
	)
	{
		_sqLiteDbConnection = sqLiteDbConnection;
		_logger = logger;
		_taskService = taskService;
		_dateTimeConverter = dateTimeConverter;
		// An existing table with too few columns is extended in place; otherwise CreateTable runs,
		// which also covers a missing table, because IsMigrationRequired returns false when no
		// columns are found.
		if (IsMigrationRequired())
		{
			MigrateDatabase();
		}
		else
		{
			_sqLiteDbConnection.CreateTable<FitbitPackage>(CreateFlags.ImplicitPK | CreateFlags.AutoIncPK);
		}
	}

	public async Task<IEnumerable<FitbitPackage>> GetAll(TimeZoneInfo deviceTimeZone, DateTime? fromDateTime)
	{
		using (new PerformanceLogger(_logger, "Read fitbit packages from SQLite"))
		{
			// DateTime.MinValue means no lower bound: with a null fromDateTime the Where clause
			// keeps every row, otherwise only rows fetched strictly after the UTC cutoff.
			var dateTimeOffset = fromDateTime.HasValue ? _dateTimeConverter.ConvertTimeToUtc(fromDateTime.Value, deviceTimeZone) : DateTime.MinValue;
			// Rows sharing OperationTimeCounter, PackageNumber, HearingAidSerialNumber and Order
			// are treated as copies of one package.
			var groupedFitbitPackages = _sqLiteDbConnection
				.Table<FitbitPackage>()
				.Where(package => dateTimeOffset == DateTime.MinValue || package.FetchTime > dateTimeOffset)
				.GroupBy(p => new
				{
					p.OperationTimeCounter,
					p.PackageNumber,
					p.HearingAidSerialNumber,
					p.Order
				})
				.ToList();

			// Every row after the first in each group is deleted from the table, so reading also
			// cleans duplicates; three copies of one key leave one row in the database and one in
			// the result.
			var duplicatedPackages = groupedFitbitPackages.SelectMany(g => g.Skip(1));
			DeleteAll(duplicatedPackages);
			// The surviving rows are converted from UTC to the device time zone before they are
			// returned.
			return await Task.FromResult(groupedFitbitPackages.Select(g => g.First()).FromUtc(deviceTimeZone, _dateTimeConverter));
		}
	}

	public Task SaveAll(IEnumerable<FitbitPackage> fitbitPackages)
	{
		return _taskService.Run(() =>
		{
			// Incoming packages are grouped without Order, so all parts sharing the other three
			// keys are saved or skipped together.
			var groupingFitbitPackages = fitbitPackages.GroupBy(p => new
			{
				p.PackageNumber,
				p.OperationTimeCounter,
				p.HearingAidSerialNumber
			});

			var fitbitPackageSaved = false;
			foreach (var group in groupingFitbitPackages)
			{
				// If any stored row has the same three keys, the whole group is dropped; resending
				// an already saved batch therefore inserts nothing and raises no event.
				var sameFitbitPackagesInDatabase = _sqLiteDbConnection
					.Table<FitbitPackage>()
					.Any(x =>
						x.OperationTimeCounter == group.Key.OperationTimeCounter &&
						x.PackageNumber == group.Key.PackageNumber &&
						x.HearingAidSerialNumber == group.Key.HearingAidSerialNumber
					);

				if (sameFitbitPackagesInDatabase)
				{
					continue;
				}

				// Each group is converted to UTC and inserted in its own transaction, so a failure
				// inside one group leaves earlier groups stored.
				if (_sqLiteDbConnection.InsertAll(group.Select(f => f.ToUtc(_dateTimeConverter)), runInTransaction: true) > 0)
				{
					fitbitPackageSaved = true;
				}
			}

			// The event fires at most once per call, after all groups are processed.
			if (fitbitPackageSaved)
			{
				_newFitbitPackageAvailableHandler?.Invoke(this, EventArgs.Empty);
			}
		});
	}

	public async Task<FitbitPackage> GetLastPackage(TimeZoneInfo timeZoneInfo)
	{
		using (new PerformanceLogger(_logger, "Read last fitbit packages from SQLite"))
		{
			// Rows are ordered by EstimatedTimestampMax descending and converted from UTC;
			// FirstOrDefault yields null when the table is empty.
			return await _taskService.Run(() =>
				Task.FromResult(
					_sqLiteDbConnection
						.Table<FitbitPackage>()
						.OrderByDescending(p => p.EstimatedTimestampMax).FromUtc(timeZoneInfo, _dateTimeConverter).FirstOrDefault()
				)
			);
		}
	}

	private bool IsMigrationRequired()
	{
		var columnInfos = _sqLiteDbConnection.GetTableInfo(nameof(FitbitPackage));
		var numberOfFitbitPackageColumns = columnInfos.Count;
		if (numberOfFitbitPackageColumns == 0)
		{
			return false;
		}

		// Migration is needed only when the stored table has fewer columns than FitbitPackage has
		// public properties; extra stored columns never trigger it.
		return numberOfFitbitPackageColumns < typeof(FitbitPackage).GetProperties().Length;
	}

	private void MigrateDatabase()
	{
		// Names are upper-cased on both sides so that stored columns match mapped properties
		// regardless of case.
		var columnNames = _sqLiteDbConnection
			.GetTableInfo(nameof(FitbitPackage))
			.Select(c => c.Name.ToUpperInvariant())
			.ToList();
		var map = _sqLiteDbConnection.GetMapping<FitbitPackage>(CreateFlags.ImplicitPK | CreateFlags.AutoIncPK);
		var propertyNames = map
			.Columns
			.Select(c => c.Name.ToUpperInvariant())
			.ToList();
		var missingColumns = propertyNames.Except(columnNames);

		var columns = map.Columns.Where(c => missingColumns.Contains(c.Name.ToUpperInvariant()));
		foreach(var prop in columns)
		{
			// Each missing column is added with its sqlite-net declaration, storing DateTime as
			// ticks and TimeSpan not as ticks; existing rows are kept.
			var addCol = "alter table \"" + map.TableName + "\" add column " + Orm.SqlDecl(prop, storeDateTimeAsTicks: true, storeTimeSpanAsTicks: false);
			_sqLiteDbConnection.Execute(addCol);
		}

	}

	private void DeleteAll(IEnumerable<FitbitPackage> fitbitPackages)
	{
		foreach (var fitbitPackage in fitbitPackages)
		{
			// One DELETE statement per package, matched on the string form of its Guid.
			_sqLiteDbConnection.Query<FitbitPackage>("DELETE FROM [FitbitPackage] WHERE [guid] = ?", fitbitPackage.Guid.ToString());
		}
	}

	public Task PurgeDataBefore(DateTime? fromDateTime)
	{
		return _taskService.Run(() =>
		{
			// The cutoff is compared with the stored FetchTime exactly as passed, without
			// time-zone conversion.
			var packages = _sqLiteDbConnection
				.Table<FitbitPackage>()
				.Where(package => (package.FetchTime < fromDateTime));
			DeleteAll(packages);
		});
	}
}

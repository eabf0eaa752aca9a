// The tests' base: each test plays a fresh game through the host, with its own PlayerPrefs folder.
using System;
using System.IO;
using System.Reflection;
using LocalNotifications;
using Host;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	public abstract class GameTest : IDisposable
	{
		protected readonly GameHost host = new GameHost();
		protected readonly string prefs = Directory.CreateTempSubdirectory("zombie-test-").FullName;

		protected GameTest()
		{
			Debug.Quiet = true;
			host.Start(prefs);
		}

		/// <summary>
		/// The notification manager is static: back to its state before anything initialised it.
		/// </summary>
		protected static void ResetNotificationManager()
		{
			foreach (FieldInfo field in typeof(LocalNotificationManager).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
			{
				field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
			}
		}

		protected GameController Game
		{
			get { return host.Game; }
		}

		protected double Brains
		{
			get { return Game.currencyController.GetCurrency(CurrencyController.CurrencyType.Brains); }
		}

		protected double Skulls
		{
			get { return Game.currencyController.GetCurrency(CurrencyController.CurrencyType.Skulls); }
		}

		/// <summary>
		/// Runs each command through the host, failing on any error line it prints.
		/// </summary>
		protected string Play(params string[] commands)
		{
			string output = string.Empty;
			foreach (string command in commands)
			{
				string printed = host.Execute(command);
				Assert.DoesNotContain("error:", printed);
				output += printed;
			}
			return output;
		}

		/// <summary>
		/// Quits and opens the game again on the same saved data.
		/// </summary>
		protected void Restart()
		{
			Play("quit");
			Assert.Empty(host.Errors);
			host.Start(prefs);
		}

		/// <summary>
		/// Any exception the game code threw while the test played fails the test.
		/// </summary>
		public void Dispose()
		{
			Directory.Delete(prefs, true);
			Assert.Empty(host.Errors);
		}
	}
}

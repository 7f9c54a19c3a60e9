/*
 * Writes packs as windows-1251 text files into a folder and lists the written file names in a
 * message box. UnloadPacks writes a batch into a given folder, and UnloadPack writes one pack into
 * a folder the user picks in a dialog. The static LastDirectoryPath is shared state: both unload
 * methods set it, and GetLastDirectory reads it to preselect the folder the next time. UnloadPacks
 * overwrites existing files without asking; IsUnload is the separate step that asks for
 * confirmation when files clash.
 */
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Text;
using System.Windows.Forms;
using VELLABEX.Domain.PU6.DAL;
using VELLABEX.Domain.PU6.DTO;

namespace VELLABEX.Nabivalka.PU6.Utils {
	internal static class PU6PackUnloader {
		/// <summary>
		/// Empty until an unload sets it. While it is empty or names a missing folder,
		/// GetLastDirectory falls back to the configured directory.
		/// </summary>
		public static string  LastDirectoryPath = "";

		public static bool UnloadPacks(IEnumerable<PackDTO> packs, string unloadDirectoryName) {
			LastDirectoryPath = unloadDirectoryName;
			var infoMessage = new StringBuilder("Пачки выгружены в каталог " + LastDirectoryPath);

			foreach (var pack in packs) {
				string fileName = GetFileName(pack);
				string path = LastDirectoryPath + "\\" + fileName;
				string content = PU6PackConverter.PU6PackToText(pack);

				File.WriteAllText(path, content, Encoding.GetEncoding("windows-1251"));

				infoMessage.Append("\r\n" + fileName);
			}

			MessageBox.Show(infoMessage.ToString(), @"Выгрузка пачек", MessageBoxButtons.OK, MessageBoxIcon.Information);

			return true;
		}

		/// <summary>
		/// Returns false only when the user declines to overwrite. A cancelled folder dialog still
		/// returns true, and nothing is written.
		/// </summary>
		public static bool UnloadPack(PackDTO pack) {
			DirectoryInfo lastDirectory = GetLastDirectory();

			var folderBrowserDialog = new FolderBrowserDialog {
				ShowNewFolderButton = false,
				Description = "Выберите папку для выгрузки пачек",
				SelectedPath = lastDirectory.FullName
			};

			var res = folderBrowserDialog.ShowDialog();
			if (res == DialogResult.OK) {
				LastDirectoryPath = folderBrowserDialog.SelectedPath;

				// The overwrite prompt appears only when a file with this pack's name already
				// exists, and Cancel returns before anything is written.
				if (IsExistPackFileWithSuchNumber(pack, LastDirectoryPath) && MessageBox.Show("В папке, куда выгружаются пачки, уже содержатся пачки с такими же номерами.\r\nВы действительно хотите перезаписать эти пачки?", @"Внимание", MessageBoxButtons.OKCancel, MessageBoxIcon.Information) != DialogResult.OK) {
					return false;
				}

				string fileName = GetFileName(pack);
				string path = LastDirectoryPath + "\\" + fileName;
				string content = PU6PackConverter.PU6PackToText(pack);

				File.WriteAllText(path, content, Encoding.GetEncoding("windows-1251"));

				MessageBox.Show("Пачка выгружена в каталог " + LastDirectoryPath + "\r\n" + fileName, @"Выгрузка пачки", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}

			return true;
		}

		public static bool IsUnload(IEnumerable<PackDTO> packs, string unloadDirectoryName) {
			foreach (var packDTO in packs) {
				// Each clashing pack gets its own prompt, and the loop stops at the first one
				// cancelled, so later packs are not checked. An empty sequence returns true.
				if (IsExistPackFileWithSuchNumber(packDTO, unloadDirectoryName) && MessageBox.Show("В папке, куда выгружаются пачки, уже содержатся пачки с такими же номерами.\r\nВы действительно хотите перезаписать эти пачки?", @"Внимание", MessageBoxButtons.OKCancel,
					MessageBoxIcon.Information) != DialogResult.OK) {
					return false;
				}
			}
			return true;
		}

		public static DirectoryInfo GetLastDirectory() {
			DirectoryInfo directoryInfo = null;

			if (!string.IsNullOrEmpty(LastDirectoryPath)) {
				directoryInfo = new DirectoryInfo(LastDirectoryPath);
				if (directoryInfo.Exists) {
					return directoryInfo;
				}
			}

			// The fallback is the unloadPacksDirectory app setting, and the folder is created if
			// it does not exist yet.
			directoryInfo = new DirectoryInfo(ConfigurationManager.AppSettings["unloadPacksDirectory"]);

			if (!directoryInfo.Exists) {
				directoryInfo.Create();
			}

			return directoryInfo;
		}

		public static string GetFileName(PackDTO pack) {
			// PayerId 1234 and PackNum 7 give "pp600000123400007.txt". The padding sets a minimum
			// width, so longer numbers give longer names and are not cut.
			return string.Format("pp6{0:d9}{1:d5}.txt", pack.PayerId, pack.PackNum);
		}

		private static bool IsExistPackFileWithSuchNumber(PackDTO packDTO, string unloadDirectoryName) {
			var path = Path.Combine(unloadDirectoryName, GetFileName(packDTO));

			return File.Exists(path);
		}
	}
}

using System.ComponentModel;
using System.Collections.Generic;

namespace VELLABEX.Nabivalka.PU6.ViewModel
{
    /// <summary>
    /// Базовый класс для View Model
    /// </summary>
    public abstract class ViewModelBase : INotifyPropertyChanged, IDataErrorInfo
    {
        /// <summary>
        /// Генерация события ошибки
        /// </summary>
        /// <param name="e">Информация об ошибке</param>
        protected virtual void OnViewModelError(PU6InfoEventArgs e)
        {
            // With no subscribers, the error is silently dropped.
            if (ViewModelError != null)
                ViewModelError(this, e);
        }
        /// <summary>
        /// Генерация события Info
        /// </summary>
        /// <param name="e">Информация</param>
        protected virtual void OnViewModelInfo(PU6InfoEventArgs e)
        {
            if (ViewModelInfo != null)
                ViewModelInfo(this, e);
        }
        /// <summary>
        /// Метод публикации изменения свойства
        /// </summary>
        /// <param name="propertyName">Имя свойства</param>
        protected virtual void NotifyPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(
                    this, new PropertyChangedEventArgs(propertyName));
        }
        /// <summary>
        /// Опубликовать изменении свойства
        /// </summary>
        /// <param name="propertyName">Имя свойства</param>
        public void RaisePropertyChanged(string propertyName)
        {
            // Public entry so code outside the class can refresh a bound field. It goes through
            // the virtual NotifyPropertyChanged, so overrides apply.
            this.NotifyPropertyChanged(propertyName);
        }
        /// <summary>
        /// Событие об ошибке
        /// </summary>
        public event PU6InfoEventHandler ViewModelError;
        /// <summary>
        /// Событие с информацией
        /// </summary>
        public event PU6InfoEventHandler ViewModelInfo;

        #region Делегаты и события INotifyPropertyChanged и IDataErrorInfo

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Словарь с ошибками
        /// </summary>
        protected readonly Dictionary<string, string> errors = new Dictionary<string, string>();

        /// <summary>
        /// Добавление нового сообщения об ошибке
        /// </summary>
        /// <param name="columnName">Имя колонки</param>
        /// <param name="errorMessage">Сообщение об ошибке</param>
        protected void AddError(string columnName, string errorMessage)
        {
            // A second message for the same column replaces the first, so the screen shows the
            // latest validation result.
            if (!errors.ContainsKey(columnName))
                errors.Add(columnName, errorMessage);
            else
                errors[columnName] = errorMessage;
        }
        /// <summary>
        /// Удаление сообщения об ошибке
        /// </summary>
        /// <param name="columnName"></param>
        protected void RemoveError(string columnName)
        {
            // Removing a column that has no error does nothing, so callers may clear
            // unconditionally.
            if (errors.ContainsKey(columnName))
                errors.Remove(columnName);
        }
        /// <summary>
        /// Удаление всех ошибок
        /// </summary>
        protected void ClearErrors()
        {
            errors.Clear();
        }
        /// <summary>
        /// В списке ошибок нет ни одной записи
        /// </summary>
        /// <returns></returns>
        protected bool NoErrors()
        {
            // True only when no column, including the object-level empty key, holds a message.
            return errors.Count == 0;
        }
        /// <summary>
        /// Признак наличия ошибок
        /// </summary>
        public string Error
        {
            get
            {
                // The object-level error lives under the empty key. Whatever was added with "" as
                // column name is what IDataErrorInfo.Error reports.
                if (errors.ContainsKey(""))
                    return errors[""];
                return null;
            }
        }
        /// <summary>
        /// Проверка на ошибки по наименованию
        /// </summary>
        /// <param name="columnName">Имя колонки</param>
        /// <returns></returns>
        public string this[string columnName]
        {
            get
            {
                // Returning null rather than an empty string is what tells the binding that the
                // column is valid.
                if (errors.ContainsKey(columnName))
                    return errors[columnName];
                return null;
            }
        }

        #endregion
    }
}

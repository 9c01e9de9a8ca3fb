using System;
using System.Windows.Input;
using System.ComponentModel;

namespace Renledex.Core
{
    /// <summary>
    /// A command whose sole purpose is to relay its functionality to other
    /// objects by invoking delegates. The default return value for the CanExecute
    /// method is 'true'. This class allows you to accummulate properly states and
    /// functionality for your commands that the UI can use independently.
    /// </summary>
    [Serializable]
    public class RelayCommand : ICommand, INotifyPropertyChanged
    {
        public string baseReason;
        /// <summary>
        /// The action to execute when this command is 
        /// invoked by the UI.
        /// </summary>
        private Action methodToExecute;
        /// <summary>
        /// A function that can be invoked to indicate whether
        /// the Execute method should be allowed to execute.
        /// </summary>
        private Func<bool> canExecuteEvaluator;

        /// <summary>
        /// Starts false, so Reason returns baseReason until CanExecute has been called once.
        /// </summary>
        private bool canExecute;

        /// <summary>
        /// Initializes a new instance of the RelayCommand class
        /// with a reason to report when the command cannot be executed.
        /// </summary>
        /// <param name="methodToExecute">
        /// The action to execute when this command is invoked by the UI.
        /// </param>
        public RelayCommand(Action methodToExecute, Func<bool> canExecuteEvaluator, string failureReason)
        {
            baseReason = failureReason;
            this.methodToExecute = methodToExecute;
            this.canExecuteEvaluator = canExecuteEvaluator;
        }

        /// <summary>
        /// Initializes a new instance of the RelayCommand class.
        /// </summary>
        /// <param name="methodToExecute">The action to execute when this command is 
        /// invoked by the UI.</param>
        /// <param name="canExecuteEvaluator">A function that can be invoked to indicate
        /// whether the Execute method should be allowed to execute.</param>
        public RelayCommand(Action methodToExecute, Func<bool> canExecuteEvaluator)
        {
            this.methodToExecute = methodToExecute;
            this.canExecuteEvaluator = canExecuteEvaluator;
        }

        /// <summary>
        /// Initializes a new instance of the RelayCommand class.
        /// </summary>
        /// <param name="methodToExecute">The action to execute when this command 
        /// is invoked by the UI.</param>
        public RelayCommand(Action methodToExecute) : this(methodToExecute, null) { }

        /// <summary>
        /// Indicates if the command can execute. Won't raise the event so no indication that the
        /// status has changed will occur
        /// </summary>
        public bool CanExecute(object parameter)
        {
            // Beginning of CanExecuteChanged hack
            if (canExecuteEvaluator == null)
            {
                // With no evaluator the command is always executable, so the first call flips the
                // state and raises the change once. Later calls raise nothing.
                if (canExecute == false)
                {
                    canExecute = true;
                    if (PropertyChanged != null)
                    {
                        // The name must match the Reason property, or bindings to it will not
                        // refresh.
                        PropertyChanged(this, new PropertyChangedEventArgs("Reason"));
                    }
                }
                return true;
            }

            // End of the hack
            bool newCanExecute = canExecuteEvaluator();
            // Raises the notification only when the result flips, not on every requery.
            if (canExecute != newCanExecute)
            {
                canExecute = newCanExecute;
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs("Reason"));
                }
            }

            return newCanExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            // WPF raises RequerySuggested after input and focus changes and holds its handlers
            // only weakly. Subscribers must keep their own reference to the handler.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        /// <summary>
        /// Reflects the last CanExecute result, not a fresh evaluation. It is null while
        /// executable, and baseReason otherwise, which stays null for the constructors without a
        /// failure reason.
        /// </summary>
        public string Reason
        {
            get
            {
                if (canExecute)
                {
                    return null;
                }
                else
                {
                    return this.baseReason;
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Executes the command and invokes the Action provided during construction.
        /// </summary>
        public void Execute(Object parameter)
        {
            // The parameter is ignored, and CanExecute is not consulted here.
            methodToExecute();
        }


    }
}

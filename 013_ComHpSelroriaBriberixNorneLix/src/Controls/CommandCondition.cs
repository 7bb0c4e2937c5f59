namespace Com.Hp.Selroria.Briberix.NorneLix.Controls
{
    using System;

    /// <summary>
    /// Condition for command execution.
    /// </summary>
    /// <param name="sender">Event's sender.</param>
    /// <param name="eventArgs">Event args.</param>
    /// <returns>Evaluation result.</returns>
    public delegate bool CommandCondition(object sender, EventArgs eventArgs);
}

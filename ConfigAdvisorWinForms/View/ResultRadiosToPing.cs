namespace ConfigAdvisorWinForms.View
{
    /// <summary>
    /// SUCCESS is 0, so an unassigned ResultRadiosToPing value reads as success.
    /// </summary>
    public enum ResultRadiosToPing
    {
        SUCCESS,                     //ответ получен
        ROUTE_LOST,                  //таймаут канала
        DIFFERENT_NETS,              //несовпадение параметров сети (частот/CC/...)
        NO_RADIOS                    //отсутствуют радиостанции для пинга
    }
}

/*
 * Fight start-up record: a map string, soldier and chariot string-to-string dictionaries, a main
 * chariot id and a main user.
 */
using System.Collections.Generic;

public class Init_Data
{
    public Init_Data()
    {

    }

    public string map_init { get; set; }

    public Dictionary<string, string> soldier_init { get; set; }

    public Dictionary<string, string> chariot_init { get; set; }

    public int main_chariot_id { get; set; }

    public string main_user { get; set; }
}

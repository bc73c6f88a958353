/*
 * Contract for config objects rebuilt from a header row and rows of string cells.
 */
using System.Collections.Generic;

public interface IConfig
{
    void ReSetData(List<string> headContents, List<List<string>> data);
}

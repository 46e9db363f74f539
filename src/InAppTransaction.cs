/*
 * Persists purchase records, each a product identifier and a transaction identifier, in one file
 * under the data path as JSON passed through two XOR steps. Every public static operation reads
 * the whole file into a fresh list, changes that list in memory and rewrites the whole file.
 * Writing applies '&' and then the caller's xorChar, while loading applies xorChar and then '&',
 * so every call on the same file has to pass the same xorChar for the text to come back as JSON.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;
using System.IO;

public class InAppTransaction
{
    public string productIdentifier;
    public string transactionIdentifier;

    /// <summary>
    /// Joined with Path.AltDirectorySeparatorChar into the relative path handed to FilesUtility for
    /// both reading and writing.
    /// </summary>
    static string directory = "SK";
    static string filename = "iap_transactions.txt";

    public InAppTransaction()
    {
    }

    public InAppTransaction(string productIdentifier, string transactionIdentifier)
    {
        this.productIdentifier = productIdentifier;
        this.transactionIdentifier = transactionIdentifier;
    }

    /// <summary>
    /// Takes the Google purchase token as the transaction identifier.
    /// </summary>
    public InAppTransaction(GooglePurchase transaction)
    {
        productIdentifier = transaction.productId;
        transactionIdentifier = transaction.purchaseToken;
    }

    /// <summary>
    /// The loaded entries are discarded at once, so the file ends up holding an empty
    /// "transactions" array, and Write creates the directory if it is missing.
    /// </summary>
    public static void RemoveAllTransaction(char xorChar)
    {
        List<InAppTransaction> transactions = new List<InAppTransaction>();
                
        LoadTransactions(ref transactions, xorChar);
        transactions.Clear();
        Write(transactions, xorChar);

        transactions.Clear();
        transactions = null;
    }

    /// <summary>
    /// Removes only the first stored entry whose product identifier matches; the transaction
    /// identifier is not compared, so further entries for the same product stay. The file is
    /// rewritten even when nothing matched.
    /// </summary>
    public static void RemoveTransaction(InAppTransaction transaction, char xorChar)
    {
        List<InAppTransaction> transactions = new List<InAppTransaction>();
        
        LoadTransactions(ref transactions, xorChar);
        for(int i = 0; i < transactions.Count; ++i)
            if(transactions[i].productIdentifier == transaction.productIdentifier)
            {
                transactions.RemoveAt(i);
                break;
            }
        Write(transactions, xorChar);

        transactions.Clear();
        transactions = null;
    }

    /// <summary>
    /// Same matching and rewrite as the overload above, keyed on a bare product identifier.
    /// </summary>
    public static void RemoveTransaction(string productIdentifier, char xorChar)
    {
        List<InAppTransaction> transactions = new List<InAppTransaction>();
        
        LoadTransactions(ref transactions, xorChar);
        for(int i = 0; i < transactions.Count; ++i)
            if(transactions[i].productIdentifier == productIdentifier)
            {
                transactions.RemoveAt(i);
                break;
            }
        Write(transactions, xorChar);

        transactions.Clear();
        transactions = null;
    }

    /// <summary>
    /// Appends without checking for an existing entry, so saving the same product twice stores two
    /// records. The loop below builds the same shape that Write(List) builds.
    /// </summary>
    public static void SaveTransaction(InAppTransaction transaction, char xorChar)
    {
        List<InAppTransaction> transactions = new List<InAppTransaction>();

        LoadTransactions(ref transactions, xorChar);
        transactions.Add(transaction);

        Dictionary<string, object> data = new Dictionary<string, object>();
        List<object> serializableTransactions = new List<object>();

        for(int i = 0; i < transactions.Count; ++i)
        {
            Dictionary<string, object> serializableTransaction = new Dictionary<string, object>();
            serializableTransaction.Add("productIdentifier", transactions[i].productIdentifier);
            serializableTransaction.Add("transactionIdentifier", transactions[i].transactionIdentifier);
            serializableTransactions.Add(serializableTransaction);
        }

        data.Add("transactions", serializableTransactions);

        Write(data, xorChar);

        transactions.Clear();
        transactions = null;
    }

    /// <summary>
    /// Replaces the contents of the caller's list: a null list is left untouched, otherwise it is
    /// cleared first and stays empty when the read returns null. Entries missing either key are
    /// skipped, and both values are turned into strings with ToString.
    /// </summary>
    public static void LoadTransactions(ref List<InAppTransaction> transactions, char xorChar)
    {
        if(transactions != null)
        {
            transactions.Clear();
            char[] content = FilesUtility.ReadFromDataPathToChar(directory + Path.AltDirectorySeparatorChar + filename);
            
            if(content != null)
            {
                // Undoes the write passes in reverse order: first xorChar, then '&'.
                content = FilesUtility.XOR(content, xorChar);
                content = FilesUtility.XOR(content, '&');
                string json = new string(content);
                
                Dictionary<string, object> serializableTransactions = Json.Deserialize(json) as Dictionary<string, object>;
                if(serializableTransactions.ContainsKey("transactions"))
                {
                    List<object> serializableTransaction = (List<object>)(serializableTransactions["transactions"]);
                    if(serializableTransaction != null)
                        for(int i = 0; i < serializableTransaction.Count; ++i)
                        {
                            Dictionary<string, object> t = serializableTransaction[i] as Dictionary<string, object>;
                            
                            if(t.ContainsKey("productIdentifier") && t.ContainsKey("transactionIdentifier"))
                                transactions.Add(new InAppTransaction(t["productIdentifier"].ToString(), t["transactionIdentifier"].ToString()));
                        }
                }
            }
        }
    }

    /// <summary>
    /// Serializes, applies '&amp;' then xorChar, creates the directory when absent and writes with
    /// FileMode.Create, which replaces any earlier file contents.
    /// </summary>
    static void Write(Dictionary<string, object> dict, char xorChar)
    {
        string content = Json.Serialize(dict);

        char[] xorContent = FilesUtility.XOR(content.ToCharArray(), '&');
        xorContent = FilesUtility.XOR(xorContent, xorChar);

        content = new string(xorContent);

        if (!FilesUtility.ExistDirectoryAtDataPath(directory))
            FilesUtility.MakeDirectoryAtDataPath(directory);

        FilesUtility.WriteToDataPath(directory + Path.AltDirectorySeparatorChar + filename, content, FileMode.Create);
    }

    /// <summary>
    /// Converts the list into {"transactions": [{productIdentifier, transactionIdentifier}, ...]},
    /// the shape LoadTransactions reads back.
    /// </summary>
    static void Write(List<InAppTransaction> transactions, char xorChar)
    {
        Dictionary<string, object> data = new Dictionary<string, object>();
        List<object> serializableTransactions = new List<object>();
        
        for(int i = 0; i < transactions.Count; ++i)
        {
            Dictionary<string, object> serializableTransaction = new Dictionary<string, object>();
            serializableTransaction.Add("productIdentifier", transactions[i].productIdentifier);
            serializableTransaction.Add("transactionIdentifier", transactions[i].transactionIdentifier);
            serializableTransactions.Add(serializableTransaction);
        }
        
        data.Add("transactions", serializableTransactions);

        Write(data, xorChar);
    }

    public override string ToString()
    {
        return string.Format("<InAppTransaction>\nProduct ID: {0}\nTransaction ID: {1}</InAppTransaction>", productIdentifier, transactionIdentifier);
    }
}

/*
 * Weighted adjacency matrix: a square Matrix of edge weights indexed by node pairs, plus one
 * payload value per node, both sized by the node count.
 */
using System;

namespace PPS {
  public class AdjazenzMatrix<NodeType, WeightType> 
    : Matrix<WeightType> {

    private readonly NodeType[] node_data;

    public AdjazenzMatrix(int nodes)
      : base(nodes, nodes) {
      
      this.node_data = new NodeType[nodes];
    }

    public NodeType this[int node_index] {
      get { return this.node_data[node_index]; }
      set { 
	// For a value-type NodeType this comparison is never true.
	if (value == null)
	  throw new ArgumentNullException();
	this.node_data[node_index] = value;
      }
    }
    /// <summary>
    /// Same value as Rows and Columns.
    /// </summary>
    public int Nodes {
      get { return this.node_data.Length; }
    }
  }
}
